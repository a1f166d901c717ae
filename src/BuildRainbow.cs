/*
 * Like the base building, but the second tap moves to nextStage only when num_item[62] is exactly
 * 1; otherwise each tap reselects it and shows its text again. Start blanks the second message
 * while that count is 0.
 */
using UnityEngine;

public class BuildRainbow : Build {

	// Use this for initialization
	protected override void Start () {
		base.Start();
		if (mainMgr.num_item[62] == 0) {
			buildMessage2 = "";
			buildMessage2J = "";
		}
	}	

	// Update is called once per frame
	protected override void Update () {

		base.Update();

	}

	new void OnMouseDown() {
		if (!player.isDead && mainMgr.isActive) {
			if (_isSelected && mainMgr.num_item[62] == 1) {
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
