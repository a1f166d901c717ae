/*
 * A building whose second tap moves to nextStage only when num_item[9] is exactly 1; otherwise
 * every tap just reselects it, and Start swaps in a ticket-required message when that count is 0.
 */
using UnityEngine;

public class BuildAirplain : Build {

	// Use this for initialization
	protected override void Start () {
		base.Start();
		if (mainMgr.num_item[9] == 0) {
			buildMessage2 = "Airline ticket is required.";
			buildMessage2J = "航空券が必要です。";
		}
	}	

	// Update is called once per frame
	protected override void Update () {

		base.Update();

	}

	new void OnMouseDown() {
		if (!player.isDead && mainMgr.isActive) {
			if (_isSelected && mainMgr.num_item[9] == 1) {
				Sound.PlaySe("se_stair");
				mainMgr.StageMove(nextStage);
			} else  {
				_isSelected = true;
				Sound.PlaySe("se_decision");
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					mainMgr.SelectBuild(id, buildNameJ, buildMessageJ, buildMessage2J);
				} else {
					mainMgr.SelectBuild(id, buildName, buildMessage, buildMessage2);
				}
			}	
		}
    }

}
