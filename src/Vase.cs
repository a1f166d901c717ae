/*
 * A breakable vase part. Clicking it while item slot 44 has a count above 0 swaps its sprite from
 * Spr[0] to Spr[1] once. It then applies the inherited clear count, treasure string and optional
 * flag to mainMgr.
 */
using UnityEngine;

public class Vase : Parts {
	// パーツ　ツボ

	//-----------------------------------------------------------------
	// インスペクター設定項目
	//-----------------------------------------------------------------

	public int id;
	public int flag;								//変化フラグ
	public Sprite[] Spr = new Sprite[2];            //表示スプライト

	//-----------------------------------------------------------------
	// 初期化
	//-----------------------------------------------------------------

	protected override void Awake () {
		base.Awake();

		// id indexes Spr, so with two sprites it must be 0 or 1.
		this.SetSprite();
	}

	protected override void Start () {
		base.Start();
	}

	//-----------------------------------------------------------------
	// 更新
	//-----------------------------------------------------------------
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}

	//-----------------------------------------------------------------
	// スプライト取得
	//-----------------------------------------------------------------

	public void SetSprite() {
		this._spriteRenderer.sprite = this.Spr[this.id];
	}
	
	//-----------------------------------------------------------------
	// 触ったとき
	//-----------------------------------------------------------------

      void OnMouseDown()     {
		if (this.isClick && !this.player.isDead && mainMgr.isActive) {
			// Setting id to 1 below makes later clicks fall through, so these effects run only
			// once.
			if(this.id == 0		//通常
			 	&& mainMgr.num_item[44] > 0		//木槌持ち
			) {
				this.id = 1;

				//--効果音---
				Sound.PlaySe("se_attack_dead", 2);

				this.SetSprite();

				// A clear_cnt of 0 or less skips the count change, and an empty treasure_str adds
				// nothing.
				if(this.clear_cnt > 0) {
					mainMgr.DelClearCnt(this.clear_cnt);
				}
				if(this.treasure_str != string.Empty) {
					//おたからリストに追加
					mainMgr.AddTreasureStr(this.treasure_str);
				}

				if(this.flag > 0) {
					//フラグをたてる
					mainMgr.flag[this.flag] = 1;
				}
			} 
		}
	}
}
