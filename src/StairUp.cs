/*
 * Acts as a clickable stair that sends the player to nextStage. Start records where the stair was
 * placed and, unless the current stage is marked clear, parks it at y 999 out of view. ShowStairUp
 * puts it back. A click while the player lives and mainMgr is active plays a sound and changes the
 * stage.
 */
using UnityEngine;

public class StairUp : MonoBehaviour {
	// 上り階段
	// 主にテレポーターとして使用

	//-----------------------------------------------------------------
	// インスペクター設定項目
	//-----------------------------------------------------------------
	public string nextStage;

	//-----------------------------------------------------------------
	// プライベート変数
	//-----------------------------------------------------------------

	private int timer;
	private Renderer _renderer;
	
	//オブジェクトの参照
	private MainMgr mainMgr;
	private Player player;

	//場所
	private Vector3 position_org;

	//-----------------------------------------------------------------
	// 初期化
	//-----------------------------------------------------------------

	void Start () {
		//オブジェクトの参照取得
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_renderer = GetComponent<Renderer>();

		//場所
		this.position_org = this.transform.position;

		// Logs the stage index and the is_clear length before is_clear is indexed with that stage
		// index.
		Debug.Log("mainMgr.stage_id = " + mainMgr.stage_id);
		Debug.Log(mainMgr.is_clear.Length );
		// The stair stays in place only when is_clear holds exactly 1.
		if (mainMgr.is_clear[mainMgr.stage_id] == 1) {
			//見えるようにする
		} else {
			//見えないようにする
			Vector3 target_pos;
			target_pos.x = 0;
			target_pos.y = 999;
			target_pos.z = 0;
			this.transform.position = target_pos;	//目的のポジション
		}
	}
	
	//-----------------------------------------------------------------
	// 更新
	//-----------------------------------------------------------------
	void Update () {

	}

	//-----------------------------------------------------------------
	// 触ったとき
	//-----------------------------------------------------------------

	void OnMouseDown() {
		if(!player.isDead && mainMgr.isActive) {
			Sound.PlaySe("se_stair", 11);
			mainMgr.StageMove(this.nextStage);
		}
	}

	//-----------------------------------------------------------------
	// 表示
	//----------------------------------------------------------------

	public void ShowStairUp() {
		this.transform.position = this.position_org;
	}
}
