/*
 * Keeps a stage exit out of sight by lifting it to y 999 in Awake. It returns to its stored
 * position once mainMgr.flag[flag] is positive while the player lives and the game is active, or
 * when ShowItem is called. A tap moves to nextStage only if mainMgr.num_item[48] equals 1.
 */
using UnityEngine;

public class MagicSquare : MonoBehaviour {

	public int		item_id = 999;
	public int      flag;
	public string	nextStage;

	private MainMgr mainMgr;
	private Player player;
	private HeadRightItemDisp headRightItemDisp;
	private Vector3 position_org;
	
	// Use this for initialization
	void Awake () {
	
		// 参照を探す
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();

		position_org = transform.position;
	
		// 見えない位置に移動
		Vector3 pos = transform.position;
		pos.y = 999;
		transform.position = pos;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

    	if(!player.isDead && mainMgr.isActive){
			if(mainMgr.flag[flag]>0){
   				transform.position = position_org;
			}
    	}
	}

	void  OnMouseDown (){

    	if(!player.isDead && mainMgr.isActive && mainMgr.num_item[48]==1){
			Sound.PlaySe("se_stair",11);
	        mainMgr.StageMove(nextStage);
	    }
	}

	// 元の位置に表示する
	public void ShowItem () {
   		transform.position = position_org;
	}

}
