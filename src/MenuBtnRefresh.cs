/*
 * Reload button for the current stage. While the player is alive and MainMgr is active, a click
 * plays a sound, reloads mainMgr.stage_code through StageMove and starts a short sprite blink that
 * FixedUpdate runs.
 */
using UnityEngine;

public class MenuBtnRefresh : MonoBehaviour
{
	private MainMgr mainMgr;
	private Player player;
	
	public Sprite SprUnselected;
	public Sprite SprSelected;
	private SpriteRenderer _spriteRenderer;
	public bool isSelected=false;
	private bool isBlink;
	private int timer=0;
	
	void Awake(){
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_spriteRenderer = GetComponent<SpriteRenderer>();
		isBlink=false;
		timer=0;
	}
	
	void SpriteChange() {
		if (isSelected){
			_spriteRenderer.sprite = SprSelected;
		} else {
			_spriteRenderer.sprite = SprUnselected;
		}
	}
	
	public void Selected(bool flag) {
		isSelected = flag;
		SpriteChange();
	}
	
	/// <summary>
	/// The click sets isSelected to true and timer to 0. The sprite then flips at ticks 2 and 4 (to
	/// unselected, then back to selected). At tick 17 it is forced to unselected and the blink
	/// stops.
	/// </summary>
	public void FixedUpdate(){
		if (isBlink) {
			timer++;
			if (timer <= 4) {
				if ((timer % 2)==0) {
					isSelected = !isSelected;
					SpriteChange();
				}
			}
			if (timer > 16) {
				isSelected = false;
				SpriteChange();
				isBlink = false;
			}
		}
	}
	
	void OnMouseDown()
	{
		if (mainMgr.isActive && !player.isDead) {
			Sound.PlaySe("se_refresh",14);
			mainMgr.StageMove(mainMgr.stage_code);
			isSelected = true;
			SpriteChange();
			isBlink=true;
			timer=0;
		}
	}
}
