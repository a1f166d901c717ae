/*
 * Collectible item that hides itself at y 999 in Awake and is destroyed in Start if num_item
 * already records it. It returns to its scene position once flag[flag] is set. Clicking it while
 * the player is alive sets num_item to 1, shows the item in the right header, saves and removes
 * it.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public int item_id = 999;
	public int flag = 0;					// 出現のフラグが立っていたら、ObjItemの位置に持ってくる

	// 他スクリプトへの参照
	private MainMgr mainMgr;
	private Player player;
	private HeadRightItemDisp headRightItemDisp;
	
	private Vector3 position_org;

	// Use this for initialization
	void Awake ()
	{
		mainMgr = FindObjectOfType<MainMgr> ();
		player = FindObjectOfType<Player> ();
		position_org = transform.position;

		// Awake runs before Start and Update, so the item stays off screen until a flag or
		// ShowItem brings it back.
		Vector3 pos = transform.position;
		pos.y = 999;
		transform.position = pos;
	}
	
	void Start ()
	{
		if(mainMgr.num_item[item_id] > 0)
		{
			Destroy(gameObject);
			return;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!player.isDead && mainMgr.isActive && mainMgr.num_item [item_id] == 0 && mainMgr.flag [flag] > 0) {
			transform.position = position_org;
		}
	}

	// クリックしたとき
	void OnMouseDown()
	{
		if (!player.isDead && mainMgr.isActive) {
			// プレーヤーのアイテム数を変更
			mainMgr.num_item [item_id] = 1;

			// 右ヘッダ表示処理
			string item_nameStr = Tool.GetItemName (item_id);
			string item_messageStr = Tool.GetItemMessage (item_id, mainMgr.num_item [item_id], true);
			mainMgr.ShowHeadRightItem (item_id, item_nameStr, item_messageStr, false);
				
			// アイテム画像に変更
			headRightItemDisp = FindObjectOfType<HeadRightItemDisp> ();
			headRightItemDisp.SetSprite (item_id);

			// 画面表示更新
			player.RefreshTextParams ();

			// 効果音
			Sound.PlaySe ("se_treasure_get", 13);
		
			// 一旦フラグ状態を保存する
			mainMgr.SavePlayerPrefs ();
		
			// アイテムの削除
			Destroy (gameObject);
		}
	}

	public void ShowItem() {
		transform.position = position_org;
	}
}
