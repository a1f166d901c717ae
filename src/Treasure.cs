/*
 * Shows a chest in one of three states and hands out its item on click. A treasure_flag of 99999
 * marks a per-stage chest tracked by is_treasure and is_treasure_get at stage_id. Any lower value
 * gates the chest on flag[treasure_flag] and on whether num_item[item_id] is already above 0.
 * SpriteChange picks open, closed or hidden (parked at y 999). OnMouseDown repeats the same tests
 * so that a click matches what is shown, and taking the item saves and redraws the chest as open.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {
    //--------------------------
    // 宝箱
    //--------------------------

	//-----------------------------------------------------------------
	// インスペクター設定項目
	//-----------------------------------------------------------------
	public Sprite SprTreasureClose;
	public Sprite SprTreasureOpen;
	public int item_id = 999;
	/// <summary>
	/// 99999 is the default, so a chest left unset counts as per-stage.
	/// </summary>
	public int treasure_flag = 99999;

	//-----------------------------------------------------------------
	// プライベート変数
	//-----------------------------------------------------------------
	private SpriteRenderer _spriteRenderer;
	private int timer;
	private Renderer _renderer;
	
	//オブジェクトの参照
	private MainMgr mainMgr;
	private Player player;
	private HeadRightItemDisp headRightItemDisp;					//ヘッドラベル関連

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
		_spriteRenderer = GetComponent<SpriteRenderer>();

		//場所
		this.position_org = this.transform.position;

		this.SpriteChange();
	}

	//-----------------------------------------------------------------
	// 表示設定
	//-----------------------------------------------------------------

	private void SpriteChange() {
		// Open is tested first, so a per-stage chest whose item was taken stays open even when
		// is_treasure is also 1. For example, with treasure_flag 5, flag[5] 1 and
		// num_item[item_id] 0 the chest shows closed, and after a click raises the count to 1 it
		// shows open.
		if((this.treasure_flag == 99999 && mainMgr.is_treasure_get[mainMgr.stage_id] == 1)	//ユニーク物
		||	 (this.treasure_flag < 99999 && mainMgr.flag[this.treasure_flag] > 0 					//それ以外
		 && mainMgr.num_item[this.item_id] > 0))
		 	{		//取得済み＆開いた状態で表示
			_spriteRenderer.sprite = this.SprTreasureOpen;
			this.transform.position = this.position_org;
		} else if((this.treasure_flag == 99999 && mainMgr.is_treasure[mainMgr.stage_id] == 1)	//ユニーク物
		||	 	(this.treasure_flag < 99999 && mainMgr.flag[this.treasure_flag] > 0 				//それ以外
		 && mainMgr.num_item[this.item_id] == 0))				//見える＆閉じた状態＆これから取る状態
		 {			
			_spriteRenderer.sprite = this.SprTreasureClose;		
			this.transform.position = this.position_org;
		} else {
			//見えないようにする
			Vector3 target_pos;
			// The chest hides when neither test passes, that is when the gating flag is 0 or
			// is_treasure is not 1.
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
			if((this.treasure_flag == 99999 && mainMgr.is_treasure_get[mainMgr.stage_id] == 1)	//ユニーク物
			||	 (this.treasure_flag < 99999 && mainMgr.flag[this.treasure_flag] > 0 					//それ以外
			 && mainMgr.num_item[this.item_id] > 0))
			 {		//取得済み＆開いた状態で表示
				// The item is already taken, so this only repeats the item name with a fixed
				// message in the system language.
				Sound.PlaySe("se_cat", 12);	//効果音

				//ヘッドラベル＆説明
				string item_name = Tool.GetItemName(item_id);
				string message = "Already been acquired.";
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					message = "既に取得済みです。";
				}
				mainMgr.ShowHeadRightItem(this.item_id, item_name, message, false);
				//アイテム表示メソッド
				this.headRightItemDisp = FindObjectOfType<HeadRightItemDisp>();
				this.headRightItemDisp.SetSprite(this.item_id);
			} else if((this.treasure_flag == 99999 && mainMgr.is_treasure[mainMgr.stage_id] == 1)	//隠さない物
			||	 (this.treasure_flag < 99999 && mainMgr.flag[this.treasure_flag] > 0 					//それ以外
			 && mainMgr.num_item[this.item_id] == 0))				//見える＆閉じた状態＆これから取る状態
			{			
				// Marking the stage's chest as taken is what flips it to open in SpriteChange
				// below.
				if(this.treasure_flag == 99999) {
					mainMgr.is_treasure_get[mainMgr.stage_id] = 1;
				}
				// An item_id at or past num_item_max adds no item and shows no message, but the
				// sound, redraw and save below still run.
				if(this.item_id < mainMgr.num_item_max) {
					mainMgr.num_item[this.item_id]++;
					//ヘッドラベル＆説明
					string item_name = Tool.GetItemName(item_id);
					string message = Tool.GetItemMessage(item_id, mainMgr.num_item[item_id], true);
					mainMgr.ShowHeadRightItem(this.item_id, item_name, message, false);
					//アイテム表示メソッド
					this.headRightItemDisp = FindObjectOfType<HeadRightItemDisp>();
					this.headRightItemDisp.SetSprite(this.item_id);
					
					mainMgr.SavePlayerPrefs();	//セーブ
				}
	
				player.RefreshTextParams();	//ヘッドフィールドのバー表示設定＆HPテキスト更新
				// The chest is redrawn after the count or flag has changed, which moves the sprite
				// to open.
				this.SpriteChange();

				Sound.PlaySe("se_treasure_get", 13);

				mainMgr.SavePlayerPrefs();	//セーブ		
			} else {
				//隠されていて見えない
			}
		}
	}

	//-----------------------------------------------------------------
	// 表示
	//----------------------------------------------------------------

	public void ShowTreasure() {
		// Re-runs the three-way choice for when the gating flags change after Start.
		this.SpriteChange();
	}
}
