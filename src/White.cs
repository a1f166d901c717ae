/*
 * Drives a white flash overlay by toggling sprite alpha on a four-tick cycle. SetFlash moves the
 * sprite into view fully opaque and arms state 100. FixedUpdate then clears it at timer 2 and
 * makes it opaque again at timer 4, counting flash_cnt down at each opaque step. When alpha drops
 * with flash_cnt at 0 or below, the sprite is parked at y 100 and mainMgr.EndWhiteFlash is called.
 */
using UnityEngine;

public class White : MonoBehaviour {
	// ホワイトアウト白フラッシュ演出用クラス

	//-----------------------------------------------------------------
	// プライベート変数
	//-----------------------------------------------------------------

	private float x, y, x_hide, y_hide;			//白の表示場所
	private int timer;				//タイマー
	private int state;				//状態
	private SpriteRenderer spRenderer;	//スプライト
    float alpha;					//不透明値
	private int flash_cnt;
		
	//オブジェクトの参照
	private MainMgr mainMgr;

	//-----------------------------------------------------------------
	// 初期化
	//-----------------------------------------------------------------

	void Start () {
		//オブジェクトの参照取得
		mainMgr = FindObjectOfType<MainMgr>();

		this.x = 0f;
		this.y = -1.52f;
		this.x_hide = 0f;
		this.y_hide = 100f;

		this.timer = 0;
		this.state = 0;

		spRenderer = GetComponent<SpriteRenderer>();
		this.alpha = 0f;
		this.flash_cnt = 0;
	}
	
	//-----------------------------------------------------------------
	// 更新
	//-----------------------------------------------------------------
	
	void Update() {

	}

	//-----------------------------------------------------------------
	// 更新
	//-----------------------------------------------------------------

	void FixedUpdate () {
		if(this.state == 100) {
			int wait_cnt = 4;
			if(this.timer == wait_cnt / 2) {
				this.alpha = 0f;
				//不透明度更新
				var color = spRenderer.color;
				color.a = this.alpha;
				spRenderer.color = color;
				// SetFlash(0) ends on the third tick. SetFlash(2) shows white three times and ends
				// on tick eleven, so the count sets how many flashes follow the first.
				if(this.flash_cnt <= 0) {
					this.state = 0;	//終了

					Vector3 target_pos;
					target_pos.x = this.x_hide;
					target_pos.y = this.y_hide;
					target_pos.z = 0;
					this.transform.position = target_pos;	//目的のポジション

					mainMgr.EndWhiteFlash();	//ステップ進める
				}
			}
			
			if(this.timer == wait_cnt) {
				this.alpha = 1f;
				//不透明度更新
				var color = spRenderer.color;
				color.a = this.alpha;
				spRenderer.color = color;
				this.flash_cnt--;
				this.timer = 0;
			}
		}
		// The timer runs in every state, and SetFlash resets it so that each sequence starts from
		// 0.
		this.timer++;
	}

	//-----------------------------------------------------------------
	// 開始
	//-----------------------------------------------------------------

	public void SetFlash(int cnt) {
		this.flash_cnt = cnt;
		this.timer = 0;
		this.state = 100;	//開始

		this.alpha = 1f;
		//不透明度更新
		var color = spRenderer.color;
		color.a = this.alpha;
		spRenderer.color = color;

		Vector3 target_pos;
		target_pos.x = this.x;
		target_pos.y = this.y;
		target_pos.z = 0;
		this.transform.position = target_pos;	//目的のポジション
	}
}
