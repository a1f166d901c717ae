/*
 * Countdown enemy: Start sets its hp, def and luck to mainMgr.max, and each attack turn flagged by
 * MainMgr.isEnemyAttack lowers id by one and shows Spr[id]. When id reaches 0, every enemy is
 * destroyed, so Spr needs an entry for each id from the start value down to 0.
 */
using UnityEngine;

public class EnemyJigenbakudan : Enemy
{
	private SpriteRenderer _spriteRenderer;
	public Sprite[] Spr = new Sprite[10];			// スプライトイメージ

	public int id = 9;

    protected override void Awake()
    {
        base.Awake();

		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		SetSprite();
    }

    protected override void Start()
    {
        base.Start();

		hp = mainMgr.max;
		def = mainMgr.max;
		luck = mainMgr.max;
		str = 1;
		speed = 1;
    }

    protected override void Update()
    {
		base.Update();

		if(!isDead && !player.isDead && mainMgr.isActive && mainMgr.isEnemyAttack) {
			id--;
			SetSprite();
			mainMgr.isEnemyAttack = false;
		
			if(id <= 0) {
				mainMgr.EnemyDestroyAll ();
			}
		}
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

	public void SetSprite() {
		_spriteRenderer.sprite = Spr[id];
	}
}
