/*
 * Stage exit that moves to nextStage on click. The move happens only while the player is alive and
 * MainMgr is active.
 */
using UnityEngine;

public class PartsMove : MonoBehaviour
{	
	public string nextStage;
	private MainMgr mainMgr;
	private Player player;
	public bool isShowAdMob=false;
	
	public Condition[] conditions;
	
	/// <summary>
	/// References are looked up in Start. A flag_show condition whose flag is zero or below
	/// destroys the exit before it can be used.
	/// </summary>
	void Start(){
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		if (conditions.Length > 0) {
			foreach (Condition item in conditions) {
				switch (item.kind){
					case "flag_show":
						if (mainMgr.flag[item.flag] <= 0){
							Destroy(gameObject);
						}
						break;
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		if (!player.isDead && mainMgr.isActive) {
			// Only sets mainMgr.isAdMob to true, never back to false.
			if (isShowAdMob) {
				mainMgr.isAdMob = true;
			}
			Sound.PlaySe("se_stair",11);
			mainMgr.StageMove(nextStage);
		}
	}
}
