/*
 * Fire enemy whose stats are replaced after loading when weak_item_id is below 99999: owning that
 * item gives 10 hp, def equal to player.str and speed 0; otherwise hp, def and speed become
 * mainMgr.max.
 */
using UnityEngine;

public class EnemyFire : Enemy
{
	public int weak_item_id = 99999;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

		if (weak_item_id < 99999) {
			if (mainMgr.num_item [weak_item_id] > 0) {
				hp = 10;

				str = 1;
				def = player.str;
				speed = 0;
				gold = 1;
				exp = 1;
				luck = player.luck * 5;
			} else {
				hp = mainMgr.max;
				str = (long)(player.def * 1.34);
				def = mainMgr.max;
				speed = mainMgr.max;
				gold = 1;
				exp = 1;
				luck = player.luck;
			}
			hp_max = hp;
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
}
