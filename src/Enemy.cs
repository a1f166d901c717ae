/*
 * Drives one clickable enemy. Start loads its stats and names from the PEnemy.json row chosen by
 * enemy_code. Each click or held Return key runs Attack, which picks the striker from the two
 * speeds, applies damage to this enemy or to the Player, and reports through
 * MainMgr.ShowHeadRightEnemy. While a press is held, FixedUpdate repeats Attack through
 * attackTimer and shakes the sprite for the tick counts set by SetDamage and SetClitical. ExecDead
 * marks the enemy dead once and resets timer, after which FixedUpdate blinks the renderer, calls
 * the EnemyFinish hook and destroys the object; subclasses override Start, ExecDead, SetImitation
 * and EnemyFinish.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using LitJson;
using PreviewLabs;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
		[NonSerialized]
		public long hp = 5;

        /// <summary>
        /// Holds the hp loaded in Start; Attack compares non-positive damage against it to choose
        /// between 1 and 0.
        /// </summary>
        protected long hp_max = 5;

        [NonSerialized]
        public long str = 1;
        [NonSerialized]
        public long def = 1;
        [NonSerialized]
        public long speed = 1;
        [NonSerialized]
        public long gold = 1;
        [NonSerialized]
        public long exp = 1;
        [NonSerialized]
        public long luck = 1;

        /// <summary>
        /// Passed to MainMgr.DelClearCnt on a normal death; 0 or less skips that call.
        /// </summary>
        public int clear_cnt = 1;
        /// <summary>
        /// Handed to MainMgr.AddTreasureStr on a normal death unless empty.
        /// </summary>
        public string treasure_str = "A";

        [NonSerialized]
        public string enemyName = "ENEMY NAME";
        [NonSerialized]
        public string enemyNameJ = "敵の名前";

        public string enemyMessage = "ENEMY MESSAGE HERE";
        public string enemyMessageJ = "メッセージ欄です。";

        [NonSerialized]
        public int enemy_id = 1;
        public int enemy_code = 1;
        
        public string enemy_prefab = "Enemy001";

        /// <summary>
        /// When false, Attack does nothing, so the enemy cannot be fought; SetImitation clears it.
        /// </summary>
        public bool isClick = true;

        protected bool isDead = false;
		/// <summary>
		/// Remaining ticks of the small shake and the larger critical shake, counted down in
		/// FixedUpdate.
		/// </summary>
		protected int isDamage = 0;
        protected int isClitical = 0;

	    /// <summary>
	    /// Resting position recorded in Start; every shake offsets from it and the end of a shake
	    /// returns to it.
	    /// </summary>
	    protected Vector3 position_org;

        /// <summary>
        /// Rotation and flip values cached in Awake and passed with each attack report to
        /// ShowHeadRightEnemy.
        /// </summary>
        protected float z;
        protected bool flipX;
        protected bool flipY;
    
	    /// <summary>
	    /// Counts FixedUpdate ticks; ExecDead resets it so the death blink starts from tick 0.
	    /// </summary>
	    protected int timer;

	    /// <summary>
	    /// 0 means no repeat; while a press is held it counts ticks from 1 and schedules repeated
	    /// attacks.
	    /// </summary>
	    protected int attackTimer;

	    protected Renderer _renderer;
        protected SpriteRenderer spRenderer;

        // 他スクリプトへの参照

        protected MainMgr mainMgr;
        protected Player player;

		protected bool isAnimator = true;

        protected virtual void Awake()
        {
		    mainMgr = FindObjectOfType<MainMgr> ();
            player = FindObjectOfType<Player> ();
            _renderer = GetComponent<Renderer>();
            spRenderer = gameObject.GetComponent<SpriteRenderer>();

            z = transform.localEulerAngles.z;
            flipX = spRenderer.flipX;
            flipY = spRenderer.flipY;

			Animator animator = this.gameObject.GetComponent<Animator>();
			// isAnimator ends false when there is no Animator or it is disabled, and is passed on
			// to ShowHeadRightEnemy.
			if (!animator || !animator.enabled) {
				isAnimator = false;
			}
        }

        protected virtual void Start()
        {
		    position_org = transform.position;

            // Each stat is read from the enemy_code row with every "A" character removed before
            // parsing as a long; hp_max copies the loaded hp.
            hp = long.Parse(PEnemy.json[enemy_code]["hp"].ToString().Replace("A", string.Empty));
            hp_max = hp;
		    str = long.Parse(PEnemy.json[enemy_code]["str"].ToString().Replace("A", string.Empty));
		    def = long.Parse(PEnemy.json[enemy_code]["def"].ToString().Replace("A", string.Empty));
            speed = long.Parse(PEnemy.json[enemy_code]["speed"].ToString().Replace("A", string.Empty));
		    luck = long.Parse(PEnemy.json[enemy_code]["luck"].ToString().Replace("A", string.Empty));
		    gold = long.Parse(PEnemy.json[enemy_code]["gold"].ToString().Replace("A", string.Empty));
		    exp = long.Parse(PEnemy.json[enemy_code]["exp"].ToString().Replace("A", string.Empty));

            enemyName = PEnemy.json[enemy_code]["en"].ToString();
            enemyNameJ = PEnemy.json[enemy_code]["enj"].ToString();

            // The JSON message is used only when the inspector field is empty, so a non-empty
            // serialized message wins.
            if (string.IsNullOrEmpty(enemyMessage)) {
                enemyMessage = PEnemy.json[enemy_code]["em"].ToString();
            }
            if (string.IsNullOrEmpty(enemyMessageJ)) {
                enemyMessageJ = PEnemy.json[enemy_code]["emj"].ToString();
            }

            // On a Japanese system the Japanese name and message overwrite the English fields.
            if (Application.systemLanguage == SystemLanguage.Japanese) { 
                enemyName = enemyNameJ;
                enemyMessage = enemyMessageJ;
            }
            
            timer = 0;
            attackTimer = 0;
        }

        protected virtual void Update()
        {
			// Catches hp that reached 0 outside Attack; the isDead check keeps ExecDead from
			// running twice.
			if (!isDead && hp <= 0) {
				ExecDead();
			}

			if (mainMgr.isActive) {
				// GetKey is true on every frame the key is held, so Return runs Attack once per
				// frame and restarts attackTimer at 1 each time; releasing it stops repeats.
				if (Input.GetKey(KeyCode.Return)) {
					OnMouseDown ();
				}
				// Holding RightShift grants this enemy's rewards through EnemyBuster on every
				// active frame without changing hp.
				if (Input.GetKey(KeyCode.RightShift)) {
					player.EnemyBuster (exp, gold, def, enemy_code);
				}					
			}
			if (Input.GetKeyUp(KeyCode.Return)) {
				OnMouseUp ();
			}
        }

        protected virtual void FixedUpdate()
        {
            if (isDead) {
				// Tick 0 restores the resting position, the renderer toggles on ticks 0, 3, 6 and
				// so on, and at tick 27 EnemyFinish runs before the object is destroyed.
				if (timer == 0) {
					// 念のため、位置を戻す
                    transform.position = position_org;
				}
				if (timer % 3 == 0) {
					_renderer.enabled = !_renderer.enabled;
				}
                if (timer > 26) {
                    EnemyFinish();
                    Destroy(gameObject);
				}
			} else {
				// 攻撃の繰り返し
				if (attackTimer > 0) {
					attackTimer++;

					// In the editor every tick repeats the attack; elsewhere only ticks that are
					// multiples of the mag_globe entry picked by num_item[2] do, e.g. an entry of
					// 5 attacks on ticks 5, 10, 15.
					if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
						if (attackTimer > 0) {
							Attack ();
						}
					} else {
						if (attackTimer % mainMgr.mag_globe [mainMgr.num_item [2]] == 0) {
							Attack ();
						}
					}
				}

                // 被ダメージの動き
                if (isDamage > 0 || isClitical > 0) {
                    // Both counters tick down together; isClitical is checked second, so its 0.15
                    // offset replaces 0.08 while both run, and whichever ends resets to
                    // position_org.
                    float wide = 0f;
                    if (isDamage > 0) {
                        isDamage--;
                        if (isDamage <= 0) {
                            transform.position = position_org;
                        } else {
                            wide = 0.08f;
                        }
                    }
                    if (isClitical > 0) {
                        isClitical--;
                        if (isClitical <= 0) {
                            transform.position = position_org;
                        } else {
                            wide = 0.15f;
                        }
                    }
                    if (wide > 0) {
                        Vector3 position;
                        position.x = position_org.x;
                        position.y = position_org.y;
                        position.z = 0;
                        // Random.value can return 1, giving direction 4, which matches no branch
                        // and leaves that tick at the original x and y; z is set to 0 in every
                        // case.
                        int direction = (int)(UnityEngine.Random.value * 4);
                        if (direction == 0) {
                            position.y = position_org.y - wide;
                        }
                        if (direction == 1) {
                            position.x = position_org.x - wide;
                        }
                        if (direction == 2) {
                            position.x = position_org.x + wide;
                        }
                        if (direction == 3) {
                            position.y = position_org.y + wide;
                        }
                        transform.position = position;
                    }
                }
            }
				
            timer++;
        }

		/// <summary>
		/// Grants the rewards through EnemyBuster without touching hp or isDead.
		/// </summary>
		public void ImitationDead() {
			// モフの弱体化　ドクロ戦用
			player.EnemyBuster (exp, gold, def, enemy_code);
		}

        public virtual void EnemyFinish()
        {
        }

        public void SetDamage(int v)
        {
            isDamage = v;
        }

        public void SetClitical(int v)
        {
            isClitical = v;
        }

        private void OnMouseDown()
        {
			Attack();

			// クリックしたときの最初の攻撃をキャンセルするために1で開始にする
			attackTimer = 1;				// 攻撃繰り返しの開始
        }

		private void OnMouseUp()
		{
			// 攻撃繰り返しの終了
			attackTimer = 0;
		}

        private void Attack()
        {
            // Nothing happens unless the enemy is clickable and alive, the player is alive and
            // MainMgr is active; isEnemyAttack is set only then.
            if (isClick && !isDead && !player.isDead && mainMgr.isActive) {
				long attack, dice;

                // ターン決め
				long turn = player.speed + speed;
				// Example: speeds 2 and 2 give turn 4 and attack 0 to 3 for almost every roll, so
				// the player strikes on 0, 1 and 2, about three rolls in four.
				attack = (long)(UnityEngine.Random.value * turn);
                if (attack <= player.speed)
                {
                    // プレイヤーのターン

                    // ダメージ計算
                    dice = player.str + (long)(player.str * 0.1) - def - (long)(def * 0.1);

                    // 必殺チェック
                    attack = (long)(UnityEngine.Random.value * player.luck) + 1;
                    // Damage is str plus a truncated tenth minus def and its tenth, e.g. str 50
                    // against def 20 gives 50 + 5 - 20 - 2 = 33. A critical roll of 1 to
                    // player.luck must reach the enemy's luck; it doubles dice and adds the
                    // pre-doubling dice / 10 times num_item[5], so 33 with num_item[5] = 2 becomes
                    // 66 + 6 = 72.
                    if (attack >= luck) {
						long bonus = dice / 10 * mainMgr.num_item [5];
						dice *= 2;
						dice += bonus;
                    }

                    // ダメージを１にする
                    if (dice <= 0) {
                        // A non-positive result becomes 1 while it is at least minus hp_max, else
                        // 0; with hp_max 100, -50 deals 1 and -150 deals 0.
                        if(dice>= -hp_max)
                        {
                            dice = 1;
                        }
                        else
                        {
                            dice = 0;
                        }
                    }

                    // ダメージ演出
					if (dice > 0)
					{
						// スラッシュのprefab
						string slash = "Slash";
						// attack still holds the critical roll here and in the shake choice below,
						// so the heavier slash and longer shake match the doubled hit.
						if (attack >= luck) {
							slash = "SlashB";
						}
						GameObject slashPrefab = (GameObject)Resources.Load("Prefabs/Common/" + slash);
						// If the prefab is not found under Resources, only the effect is skipped;
						// damage still applies.
						if(slashPrefab)
						{
                            // InstantiateしてPositionを設定する
                            GameObject slashGameObject = Instantiate(slashPrefab);
                            Vector3 slashPosition = transform.position;
                            slashGameObject.transform.position = slashPosition;
						}
					}

					// HITの数値を敵に足す
					hp -= dice;

                    // ゲームオーバー演出
                    if (hp <= 0)
                    {
                        // プレイヤーのターンで倒したときは、 Finish()をしない
                        ExecDead();
                            
						// ExecDead has already set hp to 0, so the report shows an empty bar.
						player.EnemyBuster(exp, gold, def, enemy_code);
						Sound.PlaySe("se_attack_dead", 2);

						mainMgr.ShowHeadRightEnemy(enemy_id, enemy_prefab, enemyName, enemyMessage, hp, hp_max, 0, 0, z, flipX, flipY, isAnimator);
                    } 
                    else
                    {
						int damageInt = 0;
                        int criticalInt = 0;
                        if (dice > 0)
                        {
                            // 攻撃時の振動演出
                            if (attack >= luck)
                            {
                                // Critical hits shake for 7 ticks and normal ones for 3; the
                                // header gets the same counts, and a 0-damage hit sends 0 for
                                // both.
                                SetClitical (7);
                                criticalInt = 7;
                            }
                            else
                            {
                                SetDamage (3);
                            damageInt = 3;
                            }
                        }

						Sound.PlaySe("se_attack", 1);
						mainMgr.ShowHeadRightEnemy(enemy_id, enemy_prefab, enemyName, enemyMessage, hp, hp_max, damageInt, criticalInt, z, flipX, flipY, isAnimator);
                    }
                }
                else
                {
                    // ダメージ計算
                    dice = str + (long)(str * 0.1) - player.def - (long)(player.def * 0.1);

                    // ダメージを１にする
                    if (dice <= 0)
                    {
                        // Same floor as above, measured against the player's hp_max.
                        if(dice>= -player.hp_max)
                        {
                            dice = 1;
                        }
                        else
                        {
                            dice = 0;
                        }
                    }

                    // ダメージ演出
                    // 攻撃時の振動演出
                    if (dice > 0)
                    {
                        player.SetDamage (3);
                        // スラッシュのprefab
                        GameObject slashPrefab = (GameObject)Resources.Load("Prefabs/Common/Slash");
                        if(slashPrefab)
                        {
                            // InstantiateしてPositionを設定する
                            GameObject slashGameObject = Instantiate(slashPrefab);
                            Vector3 slashPosition = player.transform.position;
                            slashGameObject.transform.position = slashPosition;
                        }
                    }

					// HITの数値をプレーヤーに足す
					player.hp -= dice;
					// A kill goes to player.ExecDead and skips the damage sound; RefreshTextParams
					// updates the shown stats either way.
					if (player.hp <= 0)
					{
						player.ExecDead();
					}
					else
					{
						Sound.PlaySe("se_damage", 6);
					}

					player.RefreshTextParams();

                    mainMgr.ShowHeadRightEnemy(enemy_id, enemy_prefab, enemyName, enemyMessage, hp, hp_max, 0, 0, z, flipX, flipY, isAnimator);
                }

				// モフ即死攻撃のとき
				if (hp <= 0) {
					// Runs whenever this enemy's hp is 0 after the exchange, including a normal
					// kill; the header copy at HeadRightEnemy/Enemy, if found, is put into its
					// death state.
					GameObject HeadRightEnemy = GameObject.Find("HeadRightEnemy/Enemy");
					if (HeadRightEnemy) {
						Enemy enemy = HeadRightEnemy.GetComponent<Enemy>();
						enemy.ExecDead(false);
					}
				}

				// EnemyJigenbakudan consumes this flag as one elapsed turn.
				mainMgr.isEnemyAttack = true;
            }
        }

        // 不摸の存在を消すフラグを立てる
		public virtual void SetImitation() {
			// The enemy then ignores attacks, and the emptied clear count and treasure leave a
			// later ExecDead nothing to report.
			isClick = false;
			clear_cnt = 0;
			treasure_str = string.Empty;
		}

        // ドカン召喚　もあるよ
        public virtual void ExecDead(bool isBomb=false) {
			// The early return keeps repeated calls from reporting clear count or treasure twice.
			if (isDead)
			{
				return;
			}
				
            hp = 0;		// マイナスだと回復してしまうから、念の為
					
			timer = 0;
					
            isDead = true;
            isDamage = 0;
            isClitical = 0;

            // A bomb death only starts the blink; clear count, treasure and the header hide timer
            // of 30 are skipped.
            if (!isBomb)
            {
				if (clear_cnt > 0) {
					mainMgr.DelClearCnt(clear_cnt);
				}
				if (treasure_str != string.Empty) {
					mainMgr.AddTreasureStr(treasure_str);
				}
				mainMgr.SetTimerHeadRightHide(30);
            }
        }

		public void SetFlipX(bool flag) {
			spRenderer.flipX = flag;
		}

		public void SetFlipY(bool flag) {
			spRenderer.flipY = flag;
		}

		public void DestroyAnimator() {
            Animator animator = this.gameObject.GetComponent<Animator>();
			// Only an enabled Animator is removed; isAnimator keeps the value set in Awake.
			if (animator && animator.enabled) {
                Destroy(animator);
			}
		}
}
