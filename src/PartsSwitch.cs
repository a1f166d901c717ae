/*
 * One-shot switch that shows Spr[0] until pressed and Spr[1] afterwards. A press applies its clear
 * count and treasure and shows its message.
 */
using UnityEngine;

public class PartsSwitch : Parts
{
	public int id=0;
	public Sprite[] Spr = new Sprite[2];
	
	protected override void Awake()
	{
		base.Awake();
		// The switch starts pressed if the current stage is already cleared and it carries a clear
		// count. It also starts pressed if the stage's treasure is found and it carries a treasure
		// string.
		if (mainMgr.is_clear[mainMgr.stage_id] > 0 && clear_cnt > 0) {
			id = 1;
		} else if (mainMgr.is_treasure[mainMgr.stage_id] > 0 && treasure_str != string.Empty) {
			id = 1;
		}
		SetSprite();
	}
	protected override void FixedUpdate(){
		base.FixedUpdate();
	}
	
	public void SetSprite() {
		_spriteRenderer.sprite = Spr[id];
	}
	
	void OnMouseDown()
	{
		if (isClick) {
			if (!player.isDead && mainMgr.isActive && id == 0) {
				id = 1;
				SetSprite();
				if (clear_cnt > 0) {
					mainMgr.DelClearCnt(clear_cnt);
				}
				if (treasure_str != string.Empty) {
					mainMgr.AddTreasureStr(treasure_str);
				}
				
				mainMgr.ShowHeadRightParts(code,name,message);
			}
		}
	}
}
