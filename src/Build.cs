/*
 * A selectable building that needs two taps: the first shows its name and messages through
 * MainMgr.SelectBuild, and the second moves to nextStage. Start removes buildings whose flag
 * conditions fail, and UnSelected makes the next tap select again.
 */
using UnityEngine;

public class Build : MonoBehaviour {

	public int id;
	protected bool _isSelected;
	public string nextStage;
	public string buildName;
	public string buildNameJ;
	public string buildMessage;
	public string buildMessageJ;
	public string buildMessage2;
	public string buildMessage2J;
	public Condition[] conditions;

	protected MainMgr mainMgr;
	protected Player player;

	// Use this for initialization
	protected virtual void Start () {
		mainMgr = FindObjectOfType<MainMgr>();
		player = FindObjectOfType<Player>();
		_isSelected = false;

		// 邪魔なものは事前に削除しておく
		if (conditions.Length > 0) {
			// flag_show keeps the building only while its flag is nonzero, and flag_hide keeps it
			// only while its flag is zero; any failing condition destroys the object.
			foreach(var condition in conditions) {

				// flag_showは条件を満たしていなければ、destroyする
				if (condition.kind == "flag_show" && mainMgr.flag[condition.flag] == 0) {
					Destroy(this.gameObject);
				}
				// flag_hideは条件を満たしていれば、destroyする
				if (condition.kind == "flag_hide" && mainMgr.flag[condition.flag] > 0) {
					Destroy(this.gameObject);
				}

			}
		}

	}	

	// Update is called once per frame
	protected virtual void Update () {
	}

	void OnMouseDown() {
		Debug.Log("こっちもとおりますか？");
		// Taps are ignored while the player is dead or MainMgr is inactive.
		if (!player.isDead && mainMgr.isActive) {
			if (_isSelected) {
				Sound.PlaySe("se_stair");
				mainMgr.StageMove(nextStage);
			} else  {
				_isSelected = true;
				Sound.PlaySe("se_decision");
				// The J fields are shown when the system language is Japanese.
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					mainMgr.SelectBuild(id, buildNameJ, buildMessageJ, buildMessage2J);
				} else {
					mainMgr.SelectBuild(id, buildName, buildMessage, buildMessage2);
				}
			}	
		}
	}

	public void UnSelected() {
		_isSelected = false;
	}

}
