using UnityEngine;

public class Stage : MonoBehaviour {
	private GameObject objStage;
	private MainMgr mainMgr;

	public int have_item_id = 0;			// テレポートできるアイテムのID
	public string treasure_str = "AAAAA";   // S R A

	// Use this for initialization
	void Awake () {
		// Resets the clear count before any stage prefab writes its own value.
		mainMgr = FindObjectOfType<MainMgr> ();
		mainMgr.clear_cnt = 0;
		Debug.Log("mainMgr.clear_cnt = "+mainMgr.clear_cnt);
		objStage = GameObject.Find ("Stage");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Old stage objects are destroyed before the new prefab is loaded; Destroy runs at frame end,
	/// so they are deactivated first and lookups right after this find only the new stage.
	/// </summary>
	public void SetStage(string code) {
		Debug.Log("code = "+code);
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Stage");
		foreach (GameObject obj in objects) {
			obj.SetActive(false);
			Destroy(obj);
		}
		mainMgr.clear_cnt = 0;
		mainMgr.isBomberAll = false;
		mainMgr.stageInTicks = System.DateTime.Now.Ticks;
		mainMgr.isEnemyAttack = false;
		string name = "Prefabs/Stage/" + code;
		GameObject asset = (GameObject)Resources.Load (name);
		if (asset) {
			// The name "StageA" is what Player.OnMouseDown looks up under Stage.
			GameObject g = Instantiate(asset);
			g.name = "StageA";
			g.transform.parent = objStage.transform;
			g.tag = "Stage";
		}

		// Restarts the main music only when another track was playing.
		if (mainMgr.bgmKind != "main") {
			mainMgr.bgmKind = "main";
			Sound.PlayBgm ("bgm_main", true);
		}
	}
}
