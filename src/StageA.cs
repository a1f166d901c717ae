/*
 * Configures the shared game state when a stage prefab is created. Awake copies the inspector
 * values into Stage and MainMgr: teleport item, treasure string, clear count, stage id and code,
 * and the title and message in the system language. Start then applies the flag conditions, shows
 * the base message and numbers the enemies.
 */
using UnityEngine;

public class StageA : MonoBehaviour {
	private MainMgr mainMgr;
	private Stage stage;

	public int stage_id;
	public string stage_code = "Map";

	public int have_item_id = 0;			// テレポートできるアイテムのID
	public string treasure_str = "AAAAA";   // S R A

	public string stageName = string.Empty;
	public string stageNameJ = string.Empty;
	public string stageMessage = string.Empty;
	public string stageMessageJ = string.Empty;

	public Condition[] conditions;

	public int clear_cnt = 99999;

	// Use this for initialization
	void Awake () {
		mainMgr = FindObjectOfType<MainMgr> ();
		stage = FindObjectOfType<Stage> ();

		stage.treasure_str = treasure_str;
		stage.have_item_id = have_item_id;

		// Overrides the 0 that Stage.SetStage writes before loading the prefab, since Awake runs
		// during Instantiate.
		mainMgr.clear_cnt = clear_cnt;

		mainMgr.stage_id = stage_id;
		mainMgr.stage_code = stage_code;
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			mainMgr.base_title = stageNameJ;
			mainMgr.base_message = stageMessageJ;
		} else {
			mainMgr.base_title = stageName;
			mainMgr.base_message = stageMessage;
		}

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			mainMgr.RefreshHeadLeftMessage (string.Empty);
		}
	}

	// Use this for initialization
	void Start () {

		// conditions
		if (conditions.Length > 0) {
			foreach(Condition condition in conditions){
				if (condition.kind == "flag_on") {
					// A flag of 0 makes the condition apply without any check.
					if (condition.flag == 0 || mainMgr.flag[condition.flag] > 0) {
						mainMgr.flag[condition.flag_on] = 1;
					}
				} else if (condition.kind == "flag_message") {
					// A later matching flag_message condition replaces an earlier one's message.
					if (mainMgr.flag[condition.flag] > 0) {
						if (Application.systemLanguage == SystemLanguage.Japanese) {
							mainMgr.base_message = condition.messageJ;
						} else {
							mainMgr.base_message = condition.message;
						}
					}
				}
			}
		}

		// Runs after the conditions so the shown message includes their changes.
		mainMgr.ShowHeadRightBase (string.Empty, string.Empty);	// base の右下を表示する

		// enemy_id
		int enemy_id = 1;
		foreach (Transform child in this.transform) {
			if (child.name.IndexOf ("Enemy") == 0) {
				Enemy enemy = child.GetComponent<Enemy> ();
				// Ids run from 1 in child order and count only children whose names begin with
				// Enemy.
				enemy.enemy_id = enemy_id++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
