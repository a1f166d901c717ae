/*
 * Stand that shows Spr[0] while empty and Spr[1] once something is placed on it. A click while the
 * matching item is held places it, sets the stand's flag and switches the sprite; otherwise it
 * shows the stand's message.
 */
using UnityEngine;

public class PartsDaiza : Parts
{
	public int id = 0;
	public int flag = 0;
	public Sprite[] Spr = new Sprite[2];
	
	public int kind=1;
	
	protected override void Awake()
	{
		base.Awake();
		// With flag 0 the stand uses mainMgr.flag[40+kind] and num_item[17+kind]; for kind 1 that
		// is flag 41 and item 18. An already placed stand re-applies its clear count and treasure
		// on every load.
		if (flag==0) {
			if (mainMgr.flag[40+kind] > 0) {
				id = 1;
				if (clear_cnt > 0) {
					mainMgr.DelClearCnt(clear_cnt);
				}
				if (treasure_str != string.Empty) {
					mainMgr.AddTreasureStr(treasure_str);
				}
			}
		} else {
			// With a nonzero flag field, that flag alone decides the placed state, and no reward
			// is given.
			if (mainMgr.flag[flag] > 0) {
				id = 1;
			}
		}
		SetSprite();
	}
	protected override void Start(){
		base.Start();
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
				if (flag==0) {
					if (mainMgr.flag[40+kind] == 0) {
						if (mainMgr.num_item[17+kind] > 0) {
							id = 1;
							mainMgr.flag[40+kind] = 1;
							SetSprite();
							if (clear_cnt > 0) {
								mainMgr.DelClearCnt(clear_cnt);
							}
							if (treasure_str != string.Empty) {
								mainMgr.AddTreasureStr(treasure_str);
							}
							
							// Kind 2 also destroys the PartsRouya object by its scene path and
							// sets flag[4], which PartsRouya checks on later loads.
							if (kind==2) {
								GameObject obj = GameObject.Find ("Stage/StageA/PartsRouya");
								if (obj) {
									Destroy(obj);
								}
								mainMgr.flag[4] = 1;
							}
						} else {
							mainMgr.ShowHeadRightParts(code,name,message);
						}
					}
				} else {
					if (mainMgr.flag[flag] == 0 && mainMgr.num_item[17+kind] > 0) {
						id = 1;
						mainMgr.flag[flag] = 1;
						SetSprite();
					} else {
						mainMgr.ShowHeadRightParts(code,name,message);
					}
				}
			}
		}
	}
}
