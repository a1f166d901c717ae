/*
 * Parses the PEnemy text resource into static JsonData; init must run before json is read.
 */
using UnityEngine;
using LitJson;

public static class PEnemy {
	//プレハブ敵情報

	//ジェイソンオブジェクト
	public static JsonData  json;

	public static void init(){
		TextAsset ta = Resources.Load("PEnemy") as TextAsset;

		PEnemy.json  = JsonMapper.ToObject(ta.text);
	}
}
