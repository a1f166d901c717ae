/*
 * Drains the player's HP while a required item or flag is missing. Start shows the alert text in
 * the system language and may set a flag. FixedUpdate then counts ticks and, whenever a six-tick
 * step is owed, takes a percentage of max HP. Each hit either kills the player or plays the hurt
 * sound, and then refreshes the HP display.
 */
using UnityEngine;

public class StageFire : MonoBehaviour {

	//-----------------------------------------------------------------
	// ステージ　火
	//-----------------------------------------------------------------

	//-----------------------------------------------------------------
	// インスペクター設定項目
	//-----------------------------------------------------------------

	public int item_id;
	public int flag = 0;
	public int flag_on = 0;
	public string alert = string.Empty;
	public string alertJ = string.Empty;

	//-----------------------------------------------------------------
	// プライベート変数
	//-----------------------------------------------------------------

	//オブジェクトの参照
	private MainMgr mainMgr;
	private Player player;
	private int timer;
    
	//-----------------------------------------------------------------
	// 初期化
	//-----------------------------------------------------------------

	void Awake () {
		//オブジェクトの参照取得
		this.mainMgr = FindObjectOfType<MainMgr>();
		this.player = FindObjectOfType<Player>();
	}

	//-----------------------------------------------------------------
	// 開始
	//-----------------------------------------------------------------

	void Start() {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			mainMgr.RefreshHeadLeftMessage(this.alertJ);
		} else {
			mainMgr.RefreshHeadLeftMessage(this.alert);
		}
		if (this.flag_on > 0) {
			mainMgr.flag[this.flag_on] = 1;
		}
	}
	
	//-----------------------------------------------------------------
	// 更新
	//-----------------------------------------------------------------

	void FixedUpdate () {
		if(player.isDead == false) {
			// If item_id and flag are both 0, this never holds, so this stage deals no damage.
			if((this.item_id > 0 && mainMgr.num_item[this.item_id] == 0) 		//アイテムを持っていない
			||	(this.flag > 0 && mainMgr.flag[this.flag] == 0)					//フラグがたっていない
			) {
				this.timer++;
				if (mainMgr.isActive && !this.player.isDead) {
					int cnt = 0;
					// Each whole or partial six ticks owed adds one percent. From 0, the timer
					// reaches 1, drops to -5 and needs six more ticks before the next hit. Ticks
					// counted while mainMgr is inactive pile up, so a timer of 30 gives cnt 5.
					while (this.timer > 0) {
						this.timer =this.timer - 6;
						cnt++;
					}
					if(cnt > 0) {
						// The cap keeps a single hit at or below max HP.
						if(cnt > 100) {		//100％以上にはならない
							cnt = 100;
						}

						//最大HPのcnt％をダメージとして受ける
						// Rounded up, so a max HP below 100 burns too; split so a large one does not overflow.
						long damage = (player.hp_max / 100) * cnt + ((player.hp_max % 100) * cnt + 99) / 100;

						// For hp_max 250 and cnt 1, the damage line gives 2*1 + (50+99)/100 = 3.
						player.SetDamage(3);	//アニメ＞ダメージ
						player.hp -= damage;
						if (player.hp <= 0) {
							//死亡
							player.ExecDead();
						} else {
							Sound.PlaySe("se_damage", 6);
						}

						player.RefreshTextParams();	//ヘッドフィールドのバー表示設定＆HPテキスト更新
					}
				}
			}
		}
	}
}
