/*
 * Enemy that dies by bomb when num_item[18] is 0 and it was still alive, skipping clear rewards,
 * and then destroys every enemy through MainMgr unless SetImitation was called.
 */
using UnityEngine;

public class EnemyBakudan : Enemy
{
	private bool isImitation = false;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
		base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

	public override void SetImitation() {
		isImitation = true;
		base.SetImitation ();
	}

    public override void ExecDead(bool isBomb=false) {
		bool inFlag = false;

		if(!isDead && mainMgr.num_item[18] == 0)	
		{
			inFlag = true;
			isBomb = true;
		}

		base.ExecDead(isBomb);

		if (inFlag && !isImitation) {
			mainMgr.EnemyDestroyAll ();
		}
	}		
}
