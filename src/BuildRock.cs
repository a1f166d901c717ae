/*
 * A clickable rock with two sprites. While flag 21 is 0, a click with item 8 held switches it to
 * sprite 1 and sets the flag; after that, a click selects it, and a click once selected with item
 * 9 held moves to the next stage.
 */
using UnityEngine;

public class BuildRock : Build {
	public int s_id;

	protected SpriteRenderer _spriteRenderer;
	public Sprite[] Spr = new Sprite[2];

	// Use this for initialization
	protected override void Start () {
		base.Start();

		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		// Shows the changed sprite on start when the flag is already set.
		if( mainMgr.flag[21] == 1 ) {
			this.s_id = 1;
		}

		SetSprite();
	}

	public void SetSprite() {
		_spriteRenderer.sprite = Spr[s_id];
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	void OnMouseDown() {
		if(!player.isDead && mainMgr.isActive)
		{
			if( mainMgr.flag[21] == 0 ) {
				if( this.s_id == 0 && mainMgr.num_item[8] == 1 ) {
					this.s_id = 1;
					mainMgr.flag[21] = 1;
					SetSprite();
					Sound.PlaySe ("se_attack_dead",2);
				}
			}
			else {
				if (_isSelected && mainMgr.num_item[9] == 1)
				{
					Sound.PlaySe("se_stair",11);
					mainMgr.StageMove(nextStage);
				}
				else
				{
					_isSelected = true;
					Sound.PlaySe("se_decision",8);   // 決定
					if (Application.systemLanguage == SystemLanguage.Japanese)
					{
						mainMgr.SelectBuild(id, buildNameJ, buildMessageJ, buildMessage2J);
					}
					else
					{
						mainMgr.SelectBuild(id, buildName, buildMessage, buildMessage2);
					}
				}
			}
		}
	}
}
