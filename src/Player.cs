/*
 * Holds the player's stats and drives their changes each physics tick. FixedUpdate does one of
 * three things. It plays the death sequence after ExecDead, or shakes the sprite while the
 * SetDamage or SetClitical counters run down, and every 60 ticks it calls paramsCheck, which loads
 * any text placed in params_import and rebuilds params_export from the same fields. EnemyBuster is
 * the reward path: it adds gold, counts experience down and levels the player up when it runs out.
 * Progress lives partly here and partly in the shared MainMgr. Start and EnemyBuster end in
 * RefreshTextParams, which clamps the shown stats to mainMgr.max and pushes them to the HUD.
 */
using UnityEngine;
using System.Collections.Generic; // for List

public class Player : MonoBehaviour {
	public long gold;
	/// <summary>
	/// Remaining FixedUpdate ticks of the normal hit shake, set by SetDamage and counted down in
	/// FixedUpdate.
	/// </summary>
	private int isDamage;
	/// <summary>
	/// Same countdown for the stronger critical shake. When both run, its 0.15 offset wins because
	/// it is applied second.
	/// </summary>
	private int isClitical;
	[System.NonSerialized]
	public long gold_max;
	/// <summary>
	/// Resting position captured in Start; the end of a shake and the first death tick put the
	/// sprite back here.
	/// </summary>
	private Vector3 position_org;
	/// <summary>
	/// FixedUpdate tick counter, zeroed by ExecDead so the death sequence counts from tick 0; its
	/// multiples of 60 trigger paramsCheck.
	/// </summary>
	private int timer;
	private int lifeTimer;
	/// <summary>
	/// Counts ticks since the last level-up effect, so two level-ups in the same tick play the
	/// effect once.
	/// </summary>
	private int levelupTimer;
	public bool isDead;
	private Renderer _renderer;
	private MainMgr mainMgr;

	public long level = 1;
	/// <summary>
	/// Experience still needed for the next level; EnemyBuster counts it down and a level-up
	/// refills it.
	/// </summary>
	public long exp = 10;
	public long hp = 10;
	public long str = 5;
	public long def = 5;
	public long speed = 5;
	public long luck = 5;
	public long hp_max = 10;
	public long hp_price = 100;
	public long str_price = 100;
	public long def_price = 100;
	public long speed_price = 100;
	public long luck_price = 100;
	public long hp_up = 10;
	public long str_up = 1;
	public long def_up = 1;
	public long speed_up = 1;
	public long luck_up = 1;

	System.Random rnd = new System.Random();

	/// <summary>
	/// Colon-separated snapshot of the player and MainMgr progress, rebuilt by paramsCheck.
	/// </summary>
	public string params_export = string.Empty;
	/// <summary>
	/// Text placed here is read by the next paramsCheck pass and then cleared, whether it loaded or
	/// not.
	/// </summary>
	public string params_import = string.Empty;

	// Use this for initialization
	void Start () {
		mainMgr = FindObjectOfType<MainMgr> ();
		_renderer = GetComponent<Renderer> ();
		position_org = this.transform.position;
		timer = 0;
		lifeTimer = 0;
		levelupTimer = 0;

		RefreshTextParams ();
	}

	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate() {
		if (isDead) {
			// Death sequence counted from ExecDead: the sprite blinks on every third tick up to
			// 26, is hidden at 26, and the continue prompt comes at 116.
			int interval = 26;

			if (timer == 0) {
				this.transform.position = position_org;
			}
			if (timer < interval && (timer % 3) == 0) {
				_renderer.enabled = !_renderer.enabled;
			}
			if (timer == interval) {
				rendererEnable(false);

				// On a stage whose code contains Sky, the player is sent home with full HP instead
				// of being offered a continue.
				if (mainMgr.stage_code.Contains ("Sky")) {
					// 透明使者と対峙して倒れたら自宅に戻される
					mainMgr.is_deadProcess = 0;
					hp = hp_max;
					mainMgr.stage_code = "House/House01";
					mainMgr.stage_id = 0;
					mainMgr.flag [30] = 1;	// お家テレポ可能
					mainMgr.num_item [51] = 1;	// テレポダイアル
					mainMgr.SavePlayerPrefs ();	// お家テレポ可能
					mainMgr.StartAllBlackFadeIn ();
					// Pushes timer from 26 to 1026, so the tick-116 continue prompt below is never
					// reached on this path.
					timer += 1000;
				} else {
					if (Application.systemLanguage == SystemLanguage.Japanese) {
						mainMgr.ShowHeadRightBase (string.Empty, "志半ばで倒れてしまいました・・・・・ 自宅に戻ります。");
					} else {
						mainMgr.ShowHeadRightBase (string.Empty, "PLAYER IS DEAD. RETURN TO MY HOME .....?");
					}
				}
			}
			if (timer == 116) {	// 最後の致命的な一撃から 3 秒後にコンティニューが表示される。
				
				if (Application.platform == RuntimePlatform.Android) {
					mainMgr.UnityAdsContinue();
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					mainMgr.UnityAdsContinue();
				} else {
					mainMgr.UnityAdsContinue();
				}

			}
		} else if (isDamage > 0 || isClitical > 0) {
			// r stays 0 on the tick a counter reaches zero, so that tick only snaps the sprite
			// back to the origin.
			float r = 0f;
			if (isDamage > 0) {
				isDamage--;
				if (isDamage <= 0) {
					this.transform.position = position_org;
				} else {
					r = 0.08f;
				}
			}
			if (isClitical > 0) {
				isClitical--;
				if (isClitical <= 0) {
					this.transform.position = position_org;
				} else {
					r = 0.15f;
				}
			}
			if (r > 0f) {
				Vector3 position;
				position.x = position_org.x;
				position.y = position_org.y;
				// While shaking, z is 0 rather than the origin's z.
				position.z = 0;

				// Picks one of four directions, each offset by r: 0 down, 1 left, 2 right, 3 up.
				int rnd_int = rnd.Next (0, 4);
				if (rnd_int == 0) {
					position.y = position_org.y - r;
				}
				if (rnd_int == 1) {
					position.x = position_org.x - r;
				}
				if (rnd_int == 2) {
					position.x = position_org.x + r;
				}	
				if (rnd_int == 3) {
					position.y = position_org.y + r;
				}	
				this.transform.position = position;
			}
		}
		// Sits outside the branches above, so it also runs while dead, including death tick 0.
		if ((timer % 60) == 0) {	// 1秒毎
			paramsCheck ();
		}
		timer++;
		levelupTimer++;
	}
	/// <summary>
	/// Import reads fields in exactly the order export writes them; any new field must be added to
	/// both at the same index. Text with too few fields, or a field that is not a number of its type,
	/// is dropped before anything is overwritten.
	/// </summary>
	private void paramsCheck() {
		// i walks sp in export order; every read below advances it by one.
		int i = 0;
		if (params_import != string.Empty) { // 受け取りテスト
			// Any of these characters ends a field, so the stage code must contain none of them to
			// keep later fields aligned.
			char[] delimiterChars = { ' ', ',', '.', ':', '\t' };
			string[] sp = params_import.Split(delimiterChars);
			// 21 scalar fields, three per stage, one per item and one per flag. With stage_id_max
			// 10, num_item_max 60 and flag_max 100 this is 21 + 30 + 60 + 100 = 211. The export's
			// trailing colon adds one empty field, which the >= test allows.
			int need = 21 + 3 * mainMgr.stage_id_max + mainMgr.num_item_max + mainMgr.flag_max;
			bool valid = sp.Length >= need;
			long number;
			int count;
			for (int k = 0; valid && k < need; k++) {
				// Field 0 (stage id) and every array field must parse as int, and fields 2 to 20
				// as long. Field 1, the stage code, is taken as text as it is.
				if (k == 0 || k > 20) {
					valid = int.TryParse(sp[k], out count);
				} else if (k > 1) {
					valid = long.TryParse(sp[k], out number);
				}
			}
			if (!valid) {
				params_import = string.Empty;
				return;
			}
			mainMgr.stage_id = System.Convert.ToInt32(sp[i]); i++;
			mainMgr.stage_code = sp[i]; i++;

			level = System.Convert.ToInt64(sp[i]); i++;
			gold = System.Convert.ToInt64(sp[i]); i++;
			exp = System.Convert.ToInt64(sp[i]); i++;
			hp = System.Convert.ToInt64(sp[i]); i++;
			hp_max = System.Convert.ToInt64(sp[i]); i++;
			str = System.Convert.ToInt64(sp[i]); i++;
			def = System.Convert.ToInt64(sp[i]); i++;
			speed = System.Convert.ToInt64(sp[i]); i++;
			luck = System.Convert.ToInt64(sp[i]); i++;

			hp_price = System.Convert.ToInt64(sp[i]); i++;
			str_price = System.Convert.ToInt64(sp[i]); i++;
			def_price = System.Convert.ToInt64(sp[i]); i++;
			speed_price = System.Convert.ToInt64(sp[i]); i++;
			luck_price = System.Convert.ToInt64(sp[i]); i++;

			hp_up = System.Convert.ToInt64(sp[i]); i++;
			str_up = System.Convert.ToInt64(sp[i]); i++;
			def_up = System.Convert.ToInt64(sp[i]); i++;
			speed_up = System.Convert.ToInt64(sp[i]); i++;
			luck_up = System.Convert.ToInt64(sp[i]); i++;

			// Three values per stage in fixed order: clear, treasure, treasure taken.
			for (int j = 0;j < mainMgr.stage_id_max;j++) {
				mainMgr.is_clear[j] = System.Convert.ToInt32(sp[i]); i++;
				mainMgr.is_treasure[j] = System.Convert.ToInt32(sp[i]); i++;
				mainMgr.is_treasure_get[j] = System.Convert.ToInt32(sp[i]); i++;
			}
			for (int j = 0;j < mainMgr.num_item_max;j++) {
				mainMgr.num_item[j] = System.Convert.ToInt32(sp[i]); i++;
			}
			for (int j = 0;j < mainMgr.flag_max;j++) {
				mainMgr.flag[j] = System.Convert.ToInt32(sp[i]); i++;
			}
			// Cleared before StageMove so the same text is not loaded again on the next pass.
			params_import = string.Empty;
			mainMgr.StageMove (mainMgr.stage_code);
		}

		// エクスポート作成
		params_export = string.Empty;
		// Rebuilt on every pass, including right after an import, so it then carries the loaded
		// values.
		params_export += mainMgr.stage_id.ToString () + ":";
		params_export += mainMgr.stage_code + ":";

		params_export += level.ToString () + ":";
		params_export += gold.ToString () + ":";
		params_export += exp.ToString () + ":";
		params_export += hp.ToString () + ":";
		params_export += hp_max.ToString () + ":";
		params_export += str.ToString () + ":";
		params_export += def.ToString () + ":";
		params_export += speed.ToString () + ":";
		params_export += luck.ToString () + ":";
		params_export += hp_price.ToString () + ":";
		params_export += str_price.ToString () + ":";
		params_export += def_price.ToString () + ":";
		params_export += speed_price.ToString () + ":";
		params_export += luck_price.ToString () + ":";
		params_export += hp_up.ToString () + ":";
		params_export += str_up.ToString () + ":";
		params_export += def_up.ToString () + ":";
		params_export += speed_up.ToString () + ":";
		params_export += luck_up.ToString () + ":";
		for (int j = 0;j < mainMgr.stage_id_max;j++) {
			params_export += mainMgr.is_clear[j].ToString () + ":";
			params_export += mainMgr.is_treasure[j] + ":";
			params_export += mainMgr.is_treasure_get[j] + ":";
		}
		for (int j = 0;j < mainMgr.num_item_max;j++) {
			params_export += mainMgr.num_item[j] + ":";
		}
		for (int j = 0;j < mainMgr.flag_max;j++) {
			params_export += mainMgr.flag[j] + ":";
		}
	}

	public void rendererEnable(bool r = true) {
		_renderer.enabled = r;
	}

	public void SetDamage(int v) {
		isDamage = v;
	}
	public void SetClitical(int v) {
		isClitical = v;
	}
	void AddHp(long v) {
		hp += v;
		if (hp > hp_max) {
			hp = hp_max;
		}
	}
	void AddGold(long v) {
		gold += v;
		gold_max = 0;
		// Without a wallet item gold_max stays 0, so any balance is cut to 0 (50 gold becomes 0).
		// With one, Tool.GetMaxWallet sets the cap from the item count.
		if (mainMgr.num_item[(int)ITEM.GOLD_WALLET] > 0) {
			gold_max = Tool.GetMaxWallet (mainMgr.num_item [(int)ITEM.GOLD_WALLET]);
		}
		if (gold > gold_max) {
			gold = gold_max;
		}
	}
	public void EnergyCrystal() {
		if (isDead) {
			return;
		}
		if (mainMgr.num_item [(int)ITEM.ENERGY_CRUSTAL] > 0) {
			// A result of 0 or less is raised to 1, so each use heals at least one point; AddHp
			// stops at hp_max.
			long param = Tool.GetParamEnergyCrystal (mainMgr.num_item [(int)ITEM.ENERGY_CRUSTAL], hp_max);
			if (param <= 0) {param = 1;}
			AddHp (param);
		}
	}
	public void GoldPod() {
		if (isDead) {
			return;
		}
		if (mainMgr.num_item [(int)ITEM.GOLD_POD] > 0) {
			// Adds gold equal to the pod count, subject to the wallet cap in AddGold.
			AddGold (mainMgr.num_item [(int)ITEM.GOLD_POD]);
		}
	}

	public void RefreshTextParams() {
		// Only the nine displayed stats are clamped; prices and per-level gains are left as they
		// are.
		if (level > mainMgr.max) {level = mainMgr.max;}
		if (gold > mainMgr.max) {gold = mainMgr.max;}
		if (exp > mainMgr.max) {exp = mainMgr.max;}
		if (hp > mainMgr.max) {hp = mainMgr.max;}
		if (hp_max > mainMgr.max) {hp_max = mainMgr.max;}
		if (str > mainMgr.max) {str = mainMgr.max;}
		if (def > mainMgr.max) {def = mainMgr.max;}
		if (speed > mainMgr.max) {speed = mainMgr.max;}
		if (luck > mainMgr.max) {luck = mainMgr.max;}
		mainMgr.RefreshHeadLeft (level, gold, exp, hp, str, def, speed, luck, hp_max, null);
	}

	public void ExecDead() {
		Sound.PlaySe ("se_damage_dead", 7);
		hp = 0;
		timer = 0;
		isDead = true;
		isDamage = 0;
		isClitical = 0;

		// コンティニュー中にやって来たモンスターに即死させられる可能性があるのでコンティニュー中は
		// モンスターの行動インターバルを除去しています。
		mainMgr.is_deadProcess = 1;
		// Saves at once, so the stored state already has hp 0.
		mainMgr.SavePlayerPrefs ();
	}

	public void EnemyBuster(long enemy_exp, long enemy_gold, long enemy_def, int enemy_code) {
		bool bLevelUp = false;
		long value = 0;
		// At the level cap, exp is pinned to mainMgr.max and this kill adds none.
		if (level >= mainMgr.max) {
			exp = mainMgr.max;
			enemy_exp = 0;
		} else {
			if (mainMgr.num_item [(int)ITEM.EXP_MAGNET] > 0) {
				// Magnet items multiply the kill's experience and gold by factors from Tool, based
				// on the item count.
				enemy_exp *= Tool.GetMagExpMagnet (mainMgr.num_item [(int)ITEM.EXP_MAGNET]);	// エクスパ倍数
			}
			exp -= enemy_exp;
		}
		if (mainMgr.num_item [(int)ITEM.GOLD_MAGNET] > 0) {
			enemy_gold *= Tool.GetMagGoldMagnet (mainMgr.num_item [(int)ITEM.GOLD_MAGNET]);	// ゴールドパオン
		}
		// Gold is granted even at the level cap and passes through the wallet cap.
		AddGold (enemy_gold);
		// exp counts down, so zero or below means the next level is reached.
		if (exp <= 0) {
			bLevelUp = true;
			if (level >= mainMgr.max) {
				level = mainMgr.max;
			} else {
				// レベルアップに必要な exp の計算
				if (level < 900000000000000000) {
					// The step to the next level is ten times the level, e.g. 500 at level 50.
					// Past 9e17, times ten would overflow a long, so the level itself is used.
					value = level * 10;
				} else {
					value = level ; // オーバーフローを回避
				}

				// レベルアップの必要経験値の一部が防御力により減算（緩和）される
				if (enemy_def > 0) {
					// Enemy defence shortens the step but never below the current level: level 50,
					// step 500, defence 100 gives 400. Enemies 121 to 135 then divide it, e.g. 400
					// / 100 = 4 for code 121.
					value -= enemy_def;	// 敵の防御力を引く。			
					if (value < level) {
						value = level;
					}
					// 防御力が減算された分XPが余分にたまる　= レベルアップの必要経験値の半減
					if (enemy_code >= 121 && enemy_code <= 126) {
						value = value / 100;	// 100
					} else if (enemy_code >= 127 && enemy_code <= 128) {
						value = value / 1000;	// 1000
					} else if (enemy_code >= 129 && enemy_code <= 130) {
						value = value / 10000;	// 10000
					} else if (enemy_code == 131) {
						value = value / 100000;	// 100000
					} else if (enemy_code == 132) {
						value = value / 500000;	// 500000
					} else if (enemy_code == 133) {
						value = value / 1000000;	// 1000000
					} else if (enemy_code == 134) {
						value = value / 5000000;	// 5000000
					} else if (enemy_code == 135) {
						value = value / 30000000;	// 30000000
					} else if (enemy_code == 136) {	// 最強MAX
						// Code 136 sets every main stat straight to mainMgr.max.
						value = exp;
						level = mainMgr.max;
						hp_max = mainMgr.max;
						hp = mainMgr.max;
						str = mainMgr.max;
						def = mainMgr.max;
						speed = mainMgr.max;
						luck = mainMgr.max;
					}
				}
				long r = 1L;

				// ゾンビ化モンスターによる量産後経験値が取得できない状態対策
				if (exp < 0L) {
					// Grants several levels when the deficit exceeds one step, e.g. exp -1200 with
					// value 500 gives 1200/500+1 = 3 levels. A step that the divisors above brought
					// down to 0 counts as 1.
					if (value == 0L) {
						value = 1L;
					}
					r = System.Math.Abs(exp) / value + 1L;
				}

				// Each stat grows r times its per-level gain, and exp is refilled by r steps. With
				// exp -1200 and step 500, r is 3 and exp becomes -1200 + 1500 = 300.
				level += r;
				hp_max += (r * hp_up);
				hp += (r * hp_up);
				str += (r * str_up);
				def += (r * def_up);
				speed += (r * speed_up);
				luck += (r * luck_up);
				exp += (r * value); // オーバーフローを回避

				// ゾンビ化モンスターによる量産後経験値が取得できない状態対策
				if (exp < 0L) {
					// An exp still below zero here is set to mainMgr.max.
					exp = mainMgr.max;
				}
			}

			// 計算後の数値がMAXを超えていれば強制的にMAXにする
			if (level > mainMgr.max || level < 0) { level = mainMgr.max; hp_max = mainMgr.max; hp = mainMgr.max; str = mainMgr.max; def = mainMgr.max; speed = mainMgr.max; luck = mainMgr.max; }
			// A negative value, as a long wrapped past its limit would give, is set to the cap
			// like one above it.
			if (hp_max > mainMgr.max || hp_max < 0) {hp_max = mainMgr.max;}
			if (hp > mainMgr.max || hp < 0) {hp = mainMgr.max;}
			if (str > mainMgr.max || str < 0) {str = mainMgr.max;}
			if (def > mainMgr.max || def < 0) {def = mainMgr.max;}
			if (speed > mainMgr.max || speed < 0) {speed = mainMgr.max;}
			if (luck > mainMgr.max || luck < 0) {luck = mainMgr.max;}

			// 勇気の証
			if (mainMgr.num_item [(int)ITEM.SAFE_WALLET] > 0) {
				// Heals hp_max times count percent, truncated: count 5 with hp_max 2000 heals 100.
				AddHp ((long)(hp_max * (mainMgr.num_item [(int)ITEM.SAFE_WALLET] / 100d)));
			}

			// LevelUp Effect
			if (levelupTimer > 0) {
				levelupTimer = 0;
				Sound.PlaySe ("se_levelup", 9);
				GameObject asset = (GameObject)Resources.Load ("Prefabs/Common/Levelup");
				if (asset) {
					Object.Instantiate (asset);
				}
			}
		}
		// Runs for every kill, level-up or not, to clamp the stats and redraw the HUD.
		RefreshTextParams ();
	}

	void OnMouseDown () {
		// With the CLICK_DEAD flag on and MainMgr active, a click on the living player calls
		// ImitationDead on each enemy in the current stage whose isClick is set.
		if (!isDead && mainMgr.isActive && mainMgr.flag[(int)FLAG.CLICK_DEAD] == 1) {
			GameObject objStageA = GameObject.Find("Stage/StageA");
			if (objStageA) {		// 存在チェック
				foreach (Transform child in objStageA.transform) {
					// Only children whose names begin with Enemy are checked, and each must carry
					// an Enemy component.
					if (child.name.IndexOf("Enemy") == 0) {
						Enemy enemy = child.GetComponent<Enemy>();
						if (enemy.isClick) {
							enemy.ImitationDead();
						}
					}
				}			
			}
		}
	}

}
