/*
 * Boss enemy that, after the base stats load, checks weak_item_id; if any listed id below 99999
 * has no owned item, its str, def and speed are rebuilt from the player's stats. It switches to
 * boss music, stops the music on death, and for clickable bosses EnemyFinish restores main music
 * and sets story flags.
 */
using UnityEngine;

public class EnemyBoss : Enemy
{
    // アイテムフラグストーリー
    public int on_flag9 = 0;
    public int on_flag = 0;

	public int[] weak_item_id = {99999};

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    
		// 条件を満たすと、弱体化する
		bool weakFlag = true;
		// The default 99999 entry is skipped, so with only that entry weakFlag stays true and the
		// loaded stats are kept.
		foreach (int item_id in weak_item_id) {
			if (item_id < 99999) {
				if (mainMgr.num_item [item_id] > 0) {
					continue;
				}
				weakFlag = false;
			}
		}	
		if (!weakFlag) {
			// 攻撃力 <= 防御力 + 最大体力 * 0.9;
			long str_org = str;
			// Example: player def 10 and hp_max 100 give str 10 + 90 = 100; if that is below the
			// loaded str, mainMgr.max is used instead.
			str = player.def + (long)(player.hp_max * 0.9);
			if (str < str_org) {
				str = mainMgr.max;
			}
			// 防御力 <= 攻撃力 * 2;
			long def_org = def;
			def = player.str * 2;
			if (def < def_org) {
				def = mainMgr.max;
			}
			// 素早さ <= 自分
			speed = player.speed;
		}
		// ボスBGM
		if (mainMgr.bgmKind != "boss") {
			mainMgr.bgmKind = "boss";
			Sound.PlayBgm ("bgm_boss", true);
		}
    }

    protected override void Update()
    {
		base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void ExecDead(bool isBomb=false)
    {
        base.ExecDead(isBomb);

		Sound.StopBgm ();
    }

    // 敵が消えた後に動きたい場合に使う
    public override void EnemyFinish()
    {
        if (isClick) {	// 迷彩の召喚で呼ばれてしまわないように
			
			mainMgr.bgmKind = "main";
			Sound.PlayBgm ("bgm_main", true);

			if (on_flag9 > 0) {
				mainMgr.flag [32] = on_flag9;
			}

			if (on_flag > 0) {
				mainMgr.flag [on_flag] = 1;			// オン
			}
        }
    }
}
