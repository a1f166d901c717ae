/*
 * Builds the game's objects by hand and hands them to EngineHost. Register passes delegates for
 * the Main and Endingtrue2 scenes and for each prefab path. Stages then adds one prefab per sample
 * stage, along with the enemy and part prefabs each stage names. Register builds nothing itself;
 * the objects are made only when the host calls a delegate, so each delegate must carry its own
 * copy of any loop value. Scripts' public fields are set through Add's callback right after
 * AddComponent, and object names double as the paths Game looks up.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game's data: the Main scene as the scripts look it up, the prefabs they load
/// and the sample stages, all made of the real classes of src/. Sprites are blank placeholders.
/// </summary>
public static class World
{
	/// <summary>
	/// Every object made here gets a SpriteRenderer. The position is set after parenting and is in
	/// world space, so HpBar at (-3, 3.5) sits half a unit below HeadLeft at (-3, 4) rather than
	/// offset by it.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Runs the optional setter on the new component before returning it, so fields are set inline
	/// and calls can nest.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>
	/// Sprites("rock", 2) gives two sprites named rock0 and rock1.
	/// </summary>
	static Sprite[] Sprites(string name, int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = new Sprite(name + i);
		return s;
	}

	static Condition Cond(string kind, int flag, int flag_on = 0, string message = "", string messageJ = "")
	{
		return new Condition { kind = kind, flag = flag, flag_on = flag_on, message = message, messageJ = messageJ };
	}

	/// <summary>Registers every prefab and the scenes Main and Endingtrue2; the other scenes are empty.</summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Main", BuildMain);
		// Endingtrue2 holds only an Endingtrue2Mgr, on an object without a SpriteRenderer.
		EngineHost.RegisterScene("Endingtrue2", () => Add<Endingtrue2Mgr>(new GameObject("Endingtrue2Mgr")));

		EngineHost.Prefab("Prefabs/Common/Slash", go => { go.AddComponent<SpriteRenderer>(); Add<Slash>(go); });
		EngineHost.Prefab("Prefabs/Common/SlashB", go => { go.AddComponent<SpriteRenderer>(); Add<Slash>(go); });
		EngineHost.Prefab("Prefabs/Common/Levelup", go => { go.AddComponent<SpriteRenderer>(); Add<Levelup>(go); });
		EngineHost.Prefab("Prefabs/Common/SelectorBuild", go => go.AddComponent<SpriteRenderer>());

		EngineHost.Prefab("Prefabs/MItem", go => {
			// The selector starts at y 999, far from the item grid.
			Obj("MItemSelector", go.transform, 0f, 999f);
			// Items 1 to 80 sit in rows of ten, one unit apart: column (i-1)%10, row (i-1)/10 by
			// integer division. So item 1 is at (-4.5, 2), item 11 at (-4.5, 1) and item 80 at
			// (4.5, -5). item_id can take i directly, since Add runs the setter at once.
			for (int i = 1; i <= 80; i++)
				Add<MItemItem>(Obj("MItemItem" + i, go.transform, -4.5f + (i - 1) % 10, 2f - (i - 1) / 10), m => m.item_id = i);
		});
		EngineHost.Prefab("Prefabs/MShop", go => {
			string[] kinds = { "hp", "str", "def", "speed", "luck" };
			for (int i = 0; i < kinds.Length; i++) {
				string kind = kinds[i];
				// Capitalizes the first letter, so "speed" gives BuySpeed and BuySpeedAll, the
				// second setting is_all; the rows run from y 2 down to y -2.
				string title = char.ToUpper(kind[0]) + kind.Substring(1);
				Add<BtnMShopBuy>(Obj("Buy" + title, go.transform, 1f, 2f - i), b => b.kind = kind);
				Add<BtnMShopBuy>(Obj("Buy" + title + "All", go.transform, 2f, 2f - i), b => { b.kind = kind; b.is_all = true; });
			}
			Obj("waitplease", go.transform, 100f, 0f);
		});
		EngineHost.Prefab("Prefabs/MSetting", go => {
			string[] kinds = { "sound", "move_fade", "flash" };
			string[] titles = { "Sound", "MoveFade", "Flash" };
			for (int i = 0; i < kinds.Length; i++) {
				string kind = kinds[i];
				// Each setting gets an On button with isFlag true and an Off button with isFlag
				// false.
				Add<MSettingParam>(Obj(titles[i] + "On", go.transform, 1f, 2f - i), p => { p.kind = kind; p.isFlag = true; p.Spr = Sprites("setting_on", 2); });
				Add<MSettingParam>(Obj(titles[i] + "Off", go.transform, 2f, 2f - i), p => { p.kind = kind; p.isFlag = false; p.Spr = Sprites("setting_off", 2); });
			}
			Add<btnMSettingReset>(Obj("Reset", go.transform, 0f, -1f));
			Add<btnMSettingUra>(Obj("Ura", go.transform, 4f, -2f));
			Add<btnMSettingWebsite>(Obj("Website", go.transform, 0f, -2f));
			Add<btnMSettingOthergame>(Obj("OtherGame", go.transform, 1f, -2f));
		});
		EngineHost.Prefab("Prefabs/Continue", go => {
			Add<ContinueBtnYes>(Obj("Yes", go.transform, -1f, 0f), b => b.Spr = Sprites("continue_yes", 2));
			Add<ContinueBtnNo>(Obj("No", go.transform, 1f, 0f), b => b.Spr = Sprites("continue_no", 2));
		});
		for (int i = 1; i <= 13; i++) {
			// name is declared inside the loop so each delegate keeps its own; a captured i would
			// be shared by all thirteen. Twelve numbered slides come first, then Fin.
			string name = i <= 12 ? "Endingtrue2Image" + i : "Endingtrue2ImageFin";
			EngineHost.Prefab("Prefabs/Endingtrue2/" + name, go => { go.AddComponent<SpriteRenderer>().sprite = new Sprite(name); Add<Endingtrue2Image>(go); });
		}

		Stages();
	}

	/// <summary>The Main scene in the scene's order: panels and their texts, heads, MainMgr, menu, overlays, stage, player.</summary>
	static void BuildMain()
	{
		GameObject panel = new GameObject("Panel");
		// Canvas/Panel is the path Game.Screen finds.
		panel.transform.parent = new GameObject("Canvas").transform;
		string[] heads = { "HeadLeft", "HeadRightEnemy", "HeadRightBase", "HeadRightItem", "HeadRightParts", "HeadRightBuild", "MShop" };
		FieldInfo[] fields = typeof(MainMgr).GetFields();
		Text[] texts = new Text[fields.Length];
		foreach (string head in heads) {
			GameObject cp = new GameObject("CP" + head);
			cp.transform.parent = panel.transform;
			// For each head, every public Text field of MainMgr whose name starts with that head
			// gets a child object of the same name under the head's CP object. texts shares the
			// field indexes, so each component can be written back to its field below. A field
			// matching two heads keeps the later head's object; a field matching none stays unset.
			for (int i = 0; i < fields.Length; i++) {
				if (fields[i].FieldType != typeof(Text) || !fields[i].Name.StartsWith(head)) continue;
				GameObject t = new GameObject(fields[i].Name);
				t.transform.parent = cp.transform;
				texts[i] = t.AddComponent<Text>();
			}
		}

		// Game.Screen reads these as HeadLeft/HpBar and HeadRightEnemy/HpBar.
		Obj("HpBar", Obj("HeadLeft", null, -3f, 4f).transform, -3f, 3.5f);
		Obj("HpBar", Obj("HeadRightEnemy", null, 3f, 4f).transform, 3f, 3.5f);
		Obj("HeadRightBase", null, 3f, 4f);
		// 81 sprites, item0 to item80.
		Add<HeadRightItemDisp>(Obj("HeadRightItem", null, 3f, 4f), d => d.SprItem = Sprites("item", 81));
		Obj("HeadRightParts", null, 3f, 4f);
		Obj("HeadRightBuild", null, 3f, 4f);

		MainMgr mainMgr = Add<MainMgr>(new GameObject("MainMgr"));
		// MainMgr gets its Text fields only after AddComponent has returned, by reflection over
		// the same field list.
		for (int i = 0; i < fields.Length; i++)
			if (texts[i] != null) fields[i].SetValue(mainMgr, texts[i]);

		Add<MenuBtnMain>(Obj("MenuBtnMain", null, -4f, -4f));
		Add<MenuBtnItem>(Obj("MenuBtnItem", null, -2f, -4f));
		Add<MenuBtnShop>(Obj("MenuBtnShop", null, 0f, -4f));
		Add<MenuBtnRefresh>(Obj("MenuBtnRefresh", null, 2f, -4f));
		Add<MenuBtnSetting>(Obj("MenuBtnSetting", null, 4f, -4f));

		// The four overlays start at y 100, above everything else placed here.
		Add<Black>(Obj("Black", null, 0f, 100f));
		Add<White>(Obj("White", null, 0f, 100f));
		Add<AllBlack>(Obj("AllBlack", null, 0f, 100f));
		Add<AllWhite>(Obj("AllWhite", null, 0f, 100f));

		// Stage and AdMob are plain objects without a SpriteRenderer, unlike those made through
		// Obj.
		Add<Stage>(new GameObject("Stage"));
		Add<Player>(Obj("Player", null, -4f, 4f));
		Add<AdMob>(new GameObject("AdMob"));

	}

	static void Stage(string code, int id, string name, string nameJ, string message, Action<StageA> set, Action<Transform> parts)
	{
		// Registers the prefab under Prefabs/Stage/ plus the code. The Japanese stage message gets
		// the English text. set runs after these defaults, so it can override them, and then parts
		// fills the prefab's root; both run only inside the prefab delegate.
		EngineHost.Prefab("Prefabs/Stage/" + code, go => {
			Add<StageA>(go, s => {
				s.stage_id = id;
				s.stage_code = code;
				s.stageName = name;
				s.stageNameJ = nameJ;
				s.stageMessage = message;
				s.stageMessageJ = message;
				if (set != null) set(s);
			});
			parts(go.transform);
		});
	}

	/// <summary>An enemy on a stage, and the same enemy as the prefab that the right panel shows.</summary>
	static T Enemy<T>(Transform stage, string name, int code, float x, float y, Action<T> set = null) where T : Enemy
	{
		// One delegate builds both the registered enemy prefab and the copy placed on the stage.
		// It adds a SpriteRenderer only when one is missing: objects from Obj have one, but a
		// prefab root may not. Messages are cleared before set runs, so set can still fill them.
		Action<GameObject> make = go => Add<T>(go.GetComponent<SpriteRenderer>() ? go : Add<SpriteRenderer>(go).gameObject, e => {
			e.enemy_code = code;
			e.enemy_prefab = name;
			e.enemyMessage = e.enemyMessageJ = string.Empty;
			if (set != null) set(e);
		});
		EngineHost.Prefab("Prefabs/Enemy/" + name, make);
		GameObject obj = Obj(name, stage, x, y);
		make(obj);
		// Returns the stage copy's component, not the prefab's.
		return obj.GetComponent<T>();
	}

	/// <summary>A part on a stage, with the picture prefab that the right panel shows under its code.</summary>
	static T Part<T>(Transform stage, string objName, string code, string name, string message, float x, float y, Action<T> set = null) where T : Parts
	{
		// The prefab registered under the code gets a plain Parts, whatever T is; parts that share
		// a code, as StandA and StandB do, register the same path again.
		EngineHost.Prefab("Prefabs/" + code, go => { go.AddComponent<SpriteRenderer>(); Add<Parts>(go); });
		return Add<T>(Obj(objName, stage, x, y), p => {
			p.code = code;
			p.name = p.nameJ = name;
			p.message = p.messageJ = message;
			if (set != null) set(p);
		});
	}

	static void Door(Transform stage, string objName, string next, float x, float y, Action<PartsMove> set = null)
	{
		Add<PartsMove>(Obj(objName, stage, x, y), d => { d.nextStage = next; if (set != null) set(d); });
	}

	static void Chest(Transform stage, string objName, int item_id, int flag, float x, float y)
	{
		Add<Treasure>(Obj(objName, stage, x, y), t => {
			t.item_id = item_id;
			t.treasure_flag = flag;
			t.SprTreasureClose = new Sprite("chest_close");
			t.SprTreasureOpen = new Sprite("chest_open");
		});
	}

	static void Building<T>(Transform stage, string objName, int id, string next, string name, string message, float x, float y, Action<T> set = null) where T : Build
	{
		GameObject go = Obj(objName, stage, x, y);
		// Buildings are tagged "Build", unlike any other object made here.
		go.tag = "Build";
		Add<T>(go, b => {
			b.id = id;
			b.nextStage = next;
			b.buildName = b.buildNameJ = name;
			b.buildMessage = b.buildMessageJ = message;
			// Every building gets the same second message, in both languages.
			b.buildMessage2 = b.buildMessage2J = "Tap again to go.";
			if (set != null) set(b);
		});
	}

	/// <summary>
	/// The sample world. Home: two enemies (clear count 2, letters A and B reveal the wallet chest), the old
	/// man whose talk shows the mallet, Mimi, a door to the field. Town: buildings, talkers, vase and pillar
	/// that reveal the ticket and pickaxe chests. Each bomb, the fire and the sky have a stage of their own.
	/// </summary>
	static void Stages()
	{
		// clear_cnt 2 equals the number of enemies placed here, and each enemy carries one of the
		// letters in treasure_str.
		Stage("House/House01", 1, "MY HOUSE", "自宅", "Defeat the enemies in the house.", s => { s.clear_cnt = 2; s.treasure_str = "AB"; }, t => {
			Enemy<Enemy>(t, "Enemy001", 1, -1f, 1f, e => e.treasure_str = "A");
			Enemy<Enemy>(t, "Enemy002", 2, 1f, 1f, e => e.treasure_str = "B");
			Add<StairUp>(Obj("StairUp", t, 0f, -1f), s => s.nextStage = "Town/Town01");
			Chest(t, "Treasure", 1, 99999, 2f, -1f);
			Part<Parts>(t, "CharaOld", "Chara/Old", "OLD MAN", "The mallet is on the shelf.", -2f, 0f, p => {
				p.num_flag = 10;
				p.num_talk_change = 1;
				p.message2 = p.message2J = "Break the vase in town with it.";
				p.conditions = new[] { Cond("flag_message", 21, 16, "You broke the rock! The fire lies beyond.") };
			});
			Add<Item>(Obj("ItemMallet", t, -2f, -2f), i => { i.item_id = 44; i.flag = 10; });
			Part<PartsMimi>(t, "CharaMimi", "Chara/Mimi", "MIMI", string.Empty, 3f, 0f);
			Chest(t, "ChestSuit", 41, 35, 3f, -2f);
			Door(t, "Door", "Field/Field01", -3f, -1f, d => d.isShowAdMob = true);
		});

		// The town's conditions go on StageA, while its doors and buildings carry their own.
		Stage("Town/Town01", 2, "TOWN", "町", "Buildings, people and things to break.", s => s.conditions = new[] {
			Cond("flag_on", 0, 15), Cond("flag_message", 14, 0, "The drunk spoke of a tower to the east.", "酔っぱらいが東の塔の話をしていた。") }, t => {
			Building<Build>(t, "BuildField", 1, "Field/Field02", "FIELD", "A field with a strange bomb.", -3f, 2f, b => b.conditions = new[] { Cond("flag_hide", 16) });
			Building<BuildAirplain>(t, "BuildAirport", 2, "Sky/Sky01", "AIRPORT", "Flights to the sky.", -1f, 2f);
			Building<BuildRock>(t, "BuildRock", 3, "Fire/Fire01", "ROCK", "A rock blocks the way.", 1f, 2f, b => b.Spr = Sprites("rock", 2));
			Building<BuildRainbow>(t, "BuildRainbow", 4, "End/End01", "RAINBOW", "A bridge of light.", 3f, 2f);
			Part<PartsSakenomono>(t, "CharaSake", "Chara/Sake", "DRUNK", string.Empty, -3f, 0f);
			Part<PartsMimi2>(t, "CharaMimi2", "Chara/Mimi2", "MIMI", string.Empty, -2f, 0f);
			Part<Parts>(t, "CharaHot", "Chara/Hot", "TRAVELLER", "Beyond the rock it is hot. Ask Mimi for a suit.", -1f, 0f, p => p.num_flag = 8);
			Part<Vase>(t, "Vase", "Parts/Vase", "VASE", "A vase.", 0f, 0f, v => { v.flag = 11; v.Spr = Sprites("vase", 2); });
			Add<PillarBrake>(Obj("Pillar", t, 1f, 0f), p => p.Spr = Sprites("pillar", 2));
			Chest(t, "ChestTicket", 9, 11, 0f, -1f);
			Chest(t, "ChestPickaxe", 8, 50, 1f, -1f);
			Chest(t, "ChestBeer", 49, 10, 2f, -1f);
			Door(t, "DoorTower", "Tower/Tower01", 3f, 0f, d => d.conditions = new[] { Cond("flag_show", 14) });
			Door(t, "DoorHome", "House/House01", -3f, -2f);
		});

		Stage("Field/Field01", 3, "FIELD", "野原", "A bomb hides among the enemies.", s => s.clear_cnt = 2, t => {
			Enemy<EnemyBakudan>(t, "EnemyBomb", 3, -1f, 1f);
			Enemy<Enemy>(t, "Enemy003", 1, 1f, 1f);
			Add<StairUp>(Obj("StairUp", t, 0f, -1f), s => s.nextStage = "House/House01");
			Door(t, "DoorHome", "House/House01", -3f, -2f);
		});

		// A null set leaves StageA's fields at their defaults, apart from the names and messages.
		Stage("Field/Field02", 4, "FIELD", "野原", "Every blow here winds the dimension bomb.", null, t => {
			Enemy<EnemyJigenbakudan>(t, "EnemyJigen", 4, -1f, 1f, e => e.Spr = Sprites("jigen", 10));
			Enemy<Enemy>(t, "Enemy004", 2, 1f, 1f);
			Door(t, "DoorTown", "Town/Town01", -3f, -2f);
		});

		Stage("Sky/Sky01", 5, "SKY", "空", "The invisible envoy waits here.", null, t => {
			Enemy<Enemy>(t, "EnemySky", 120, 0f, 1f);
			Door(t, "DoorTown", "Town/Town01", -3f, -2f);
		});

		Stage("Fire/Fire01", 6, "FIRE", "炎", "Fire everywhere.", null, t => {
			// The nested initializer sets the parent, so the fire object sits under the stage
			// root; because it is made without Obj, it has no SpriteRenderer.
			Add<StageFire>(new GameObject("Fire") { transform = { parent = t } }, f => { f.item_id = 41; f.alert = "Hot! You burn without the water suit."; f.alertJ = "熱い！ウォータースーツがないと燃える。"; });
			Enemy<EnemyFire>(t, "EnemyFire", 5, 0f, 1f, e => e.weak_item_id = 41);
			Door(t, "DoorTown", "Town/Town01", -3f, -2f);
		});

		Stage("Tower/Tower01", 7, "TOWER", "塔", "The boss guards the magic square.", s => { s.clear_cnt = 1; s.treasure_str = "S"; }, t => {
			// EnemyBoss takes an array of weak items, where EnemyFire above takes a single id.
			Enemy<EnemyBoss>(t, "EnemyBoss", 10, 0f, 2f, e => { e.weak_item_id = new[] { 18 }; e.on_flag9 = 3; e.on_flag = 12; e.treasure_str = string.Empty; });
			Part<PartsDaiza>(t, "StandA", "Parts/Stand", "STAND", "Something could be put here.", -2f, 0f, p => { p.kind = 1; p.Spr = Sprites("stand", 2); });
			Part<PartsDaiza>(t, "StandB", "Parts/Stand", "STAND", "Something could be put here.", -1f, 0f, p => { p.kind = 2; p.Spr = Sprites("stand", 2); });
			Part<PartsRouya>(t, "PartsRouya", "Parts/Cage", "CAGE", "A locked cage.", 0f, 0f);
			Part<PartsSwitch>(t, "Switch", "Parts/Switch", "SWITCH", "Click.", 1f, 0f, p => { p.nameJ = "スイッチ"; p.messageJ = "カチッ。"; p.treasure_str = "S"; p.Spr = Sprites("switch", 2); });
			Chest(t, "Treasure", 48, 99999, 2f, 0f);
			// The magic square's item 48 and flag 12 match the chest above and the boss's on_flag.
			Add<MagicSquare>(Obj("MagicSquare", t, 0f, -1f), m => { m.item_id = 48; m.flag = 12; m.nextStage = "End/End01"; });
			Add<StairUp>(Obj("StairUp", t, 2f, -1f), s => s.nextStage = "Town/Town01");
		});

		Stage("End/End01", 8, "LAST ROOM", "最後の部屋", "The cat you were looking for.", null, t => {
			// The last stage has no door back.
			Add<CharaCat>(Obj("Cat", t, 0f, 0f));
		});
	}
}
