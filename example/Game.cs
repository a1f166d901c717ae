/*
 * Turns console command lines into engine actions and answers each with a text view of the scene.
 * Start must run first: it resets the report cursor, registers World's scenes and prefabs, loads
 * Main and runs two frames. Run splits a line into a verb and one argument, drives EngineHost or
 * the Player's export and import fields, then appends Screen. Screen's static cursor makes each
 * report line print only once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part in a console: loads the Main scene, runs the commands and prints the screen
/// (texts of the active panels, HP bars, an open dialog, new report lines) after each.
/// </summary>
public static class Game
{
	public const string Help = "commands: list | tap PATH | hold PATH N | key NAME [N] | wait N | yes | no | close | export | import TEXT | quit";
	static readonly string[] Menus = { "MItem", "MShop", "MSetting", "Continue" };
	static int reported;

	/// <summary>Registers the world, loads Main and runs its first frames; returns the first screen.</summary>
	public static string Start()
	{
		reported = 0;
		World.Register();
		EngineHost.LoadScene("Main");
		EngineHost.RunFrames(2);
		return Screen();
	}

	/// <summary>Carries out one command line and returns what it prints; null for quit.</summary>
	public static string Run(string line)
	{
		// At most two words: the verb and everything after it, so a path with spaces stays whole;
		// a blank line leaves no words and gets the help text.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		int n;
		switch (words.Length > 0 ? words[0] : string.Empty) {
			case "quit":
				return null;
			case "list":
				return List() + Screen();
			case "tap":
				return (EngineHost.Tap(GameObject.Find(arg)) ? string.Empty : "nothing to tap at '" + arg + "'\n") + Screen();
			case "hold":
				// The count is the last word, so "hold Player 5" taps Player with a count of 5; no
				// space, a non-number or a count under 1 prints usage.
				int space = arg.LastIndexOf(' ');
				if (space < 0 || !int.TryParse(arg.Substring(space + 1), out n) || n < 1) return "usage: hold PATH N\n";
				return (EngineHost.Tap(GameObject.Find(arg.Substring(0, space)), n) ? string.Empty : "nothing to tap at '" + arg.Substring(0, space) + "'\n") + Screen();
			case "key":
				string[] k = arg.Split(' ');
				KeyCode key;
				n = 1;
				// Key names match KeyCode case-insensitively and the count defaults to 1;
				// KeyCode.None is refused, and words after the count are ignored.
				if (!Enum.TryParse(k[0], true, out key) || key == KeyCode.None || (k.Length > 1 && (!int.TryParse(k[1], out n) || n < 1)))
					return "usage: key Space|Escape|Return|RightShift [N]\n";
				EngineHost.HoldKey(key, n);
				return Screen();
			case "wait":
				if (!int.TryParse(arg, out n) || n < 1) return "usage: wait N (frames of 0.02 s)\n";
				EngineHost.RunFrames(n);
				return Screen();
			case "yes":
			case "no":
			case "close":
				return (EngineHost.PressDialog(words[0]) ? string.Empty : "no '" + words[0] + "' button open\n") + Screen();
			case "export":
			case "import":
				if (!Player()) return "no hero in this scene\n";
				if (words[0] == "export") return Player().params_export + "\n";
				string[] fields = arg.Split(' ', ',', '.', ':', '\t');
				long number;
				// Every field but the second and the last must parse as a long; one failure
				// empties the array, which ends the loop and makes the count check below fail.
				for (int i = 0; i < fields.Length - 1; i++)
					if (i != 1 && !long.TryParse(fields[i], out number)) fields = new string[0];
				// The field count, taken over all five separators, must equal the number of
				// colon-separated parts in the current export; the text itself is stored unparsed.
				if (fields.Length != Player().params_export.Split(':').Length) return "usage: import TEXT (the text that export prints, with its numbers changed)\n";
				Player().params_import = arg;
				return "import set: the player reads it within 60 frames (wait 60)\n";
			default:
				return Help + "\n";
		}
	}

	static Player Player() { return UnityEngine.Object.FindObjectOfType<Player>(); }

	/// <summary>The tappable objects: the menu and hero, the stage's and an open menu's, with their classes.</summary>
	static string List()
	{
		StringBuilder sb = new StringBuilder();
		List<GameObject> roots = new List<GameObject>();
		foreach (string name in new[] { "Player", "MenuBtnMain", "MenuBtnItem", "MenuBtnShop", "MenuBtnRefresh", "MenuBtnSetting", "Stage/StageA" })
			roots.Add(GameObject.Find(name));
		foreach (string name in Menus) roots.Add(GameObject.Find(name));
		foreach (GameObject root in roots) {
			if (!root) continue;
			List<Transform> items = new List<Transform>();
			// && binds before ||, so only a top-level MenuBtn object or the Player lists itself;
			// stage and menu roots list just their direct children.
			if (root.transform.parent == null && root.name.StartsWith("MenuBtn") || root.name == "Player") items.Add(root.transform);
			foreach (Transform child in root.transform) items.Add(child);
			foreach (Transform t in items) {
				if (!t.gameObject.activeSelf) continue;
				MonoBehaviour mb = t.GetComponent<MonoBehaviour>();
				string classes = mb ? mb.GetType().Name : string.Empty;
				Renderer r = t.GetComponent<Renderer>();
				// Find resolves "Stage/StageA" to an object named StageA, so its children get the
				// full prefix back and the printed path works with tap.
				string path = root == t.gameObject ? root.name : (root.name == "StageA" ? "Stage/StageA/" : root.name + "/") + t.name;
				sb.Append("  " + path + (classes == string.Empty ? string.Empty : "  [" + classes + "]")
					+ (EngineHost.Tappable(t.gameObject) ? string.Empty : "  (off screen)")
					+ (r && !r.enabled ? "  (not drawn)" : string.Empty) + "\n");
			}
		}
		return sb.ToString();
	}

	/// <summary>Texts of the active panels, the HP bars, an open dialog and the report lines since last time.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		GameObject panel = GameObject.Find("Canvas/Panel");
		if (panel) {
			foreach (Transform cp in panel.transform) {
				if (!cp.gameObject.activeSelf) continue;
				// BuildMain names panel children "CP" plus a head and their texts after that head,
				// so "CPHeadLeft" gives head "HeadLeft" and a child "HeadLeftX" prints as "X:
				// text".
				string head = cp.name.Substring(2);
				List<string> parts = new List<string>();
				foreach (Transform t in cp) {
					Text text = t.GetComponent<Text>();
					if (text && text.text != string.Empty) parts.Add(t.name.Substring(head.Length) + ": " + text.text);
				}
				sb.Append(head + " | " + string.Join(" | ", parts) + "\n");
			}
		}
		foreach (string bar in new[] { "HeadLeft/HpBar", "HeadRightEnemy/HpBar" }) {
			GameObject obj = GameObject.Find(bar);
			// localScale.x is read as the bar's fraction: 0.5 prints as 50%, rounded to a whole
			// percent.
			if (obj) sb.Append(bar + " " + (obj.transform.localScale.x * 100f).ToString("0", CultureInfo.InvariantCulture) + "%\n");
		}
		foreach (Component picture in new Component[] { UnityEngine.Object.FindObjectOfType<HeadRightItemDisp>(), UnityEngine.Object.FindObjectOfType<Endingtrue2Image>() }) {
			Sprite sprite = picture ? picture.GetComponent<SpriteRenderer>().sprite : null;
			if (sprite) sb.Append(picture.name + " picture " + sprite.name + "\n");
		}
		if (EngineHost.Dialog != null) sb.Append("DIALOG " + EngineHost.Dialog + "  (yes | no | close)\n");
		List<string> lines = EngineHost.Reported;
		// If the list is now shorter than the cursor, printing restarts from its first line.
		if (reported > lines.Count) reported = 0;
		for (; reported < lines.Count; reported++) sb.Append("  > " + lines[reported] + "\n");
		return sb.ToString();
	}
}
