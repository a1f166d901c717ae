/*
 * Drives the game end to end, one xUnit fact per job. Each test saves prefs with Pref, starts the
 * sample world with Game.Start, then feeds tap, wait, key and dialog commands through Do and
 * checks the returned screen text, live GameObjects, Mgr and Hero fields, and the saved prefs. The
 * order matters: prefs are written before Game.Start so the start loads them, while Hero and Mgr
 * fields are changed after it, once the scene exists. Each test ends by checking that the
 * collected Report holds no exception.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of ../shared/JOBS.md, run from the start in the sample world.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Job01_StartLoadsTheSaveBuildsHomeAndShowsStats()
	{
		// The gold is set above a million so that the thousands separators in "1,234,567" are
		// checked too.
		Pref("player_gold", 1234567);
		string screen = Game.Start();
		Assert.Contains("Gold: 1,234,567", screen);
		Assert.Contains("Title: MY HOUSE", screen);
		Assert.Contains("sound: bgm_main (loop)", screen);
		// The path lookup shows the home stage was built with its first enemy under Stage/StageA.
		Assert.NotNull(GameObject.Find("Stage/StageA/Enemy001"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job02_FightTradesBlowsAndAKillPaysAndLevelsUp()
	{
		Pref("num_item_1", 1);
		Pref("player_exp", 1);
		Game.Start();
		// The 5 passed here is the strength used in the Hp arithmetic on the next assertion.
		StrongHero(5);
		Hero.luck = 1; // below Enemy002's luck 2: no critical
		string screen = Do("tap Enemy002");
		Assert.Contains("HeadRightEnemy | Hp: 5 | Name: Enemy 2", screen); // 8 - (5 - 2)
		Assert.Contains("sound: se_attack", screen);
		Assert.NotNull(GameObject.Find("Slash(Clone)"));
		// The enemy's position is read right after the blow, and any move off (1, 1) counts as the
		// shake.
		Vector3 p = GameObject.Find("Enemy002").transform.position;
		Assert.True(p.x != 1f || p.y != 1f, "the enemy shakes");

		// Two more blows of 3 take Enemy002 from 5 past zero. The screen then shows Hp: 0, and the
		// kill's exp lifts the hero to level 2.
		screen = Do("tap Enemy002", "tap Enemy002");
		Assert.Contains("Hp: 0", screen);
		Assert.Contains("sound: se_levelup", screen);
		Assert.Contains("Level: 2 | Gold: 2 | Exp: 6", screen); // exp 1 - 3 = -2, then + (10 - def 2)
		Assert.NotNull(GameObject.Find("Levelup(Clone)"));
		// Thirty steps later the dead enemy has been removed from the stage.
		Do("wait 30");
		Assert.Null(GameObject.Find("Stage/StageA/Enemy002"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job03_ClearingAStageFlashesShowsTheStairsAndSaves()
	{
		Game.Start();
		StrongHero();
		Assert.False(Shown("StairUp"));
		// Each enemy falls to one tap here, so clear_cnt is 1 after Enemy001 and the Enemy002 kill
		// clears the stage.
		Do("tap Enemy001");
		Assert.Equal(1, Mgr.clear_cnt);
		string screen = Do("tap Enemy002");
		Assert.Contains("sound: se_clear", screen);
		// The flash counts as on screen while White's y is below 50, and it rests at y 100 when
		// idle, as StageRuleTests checks.
		Assert.True(GameObject.Find("White").transform.position.y < 50f, "white flash on screen");
		Assert.True(Shown("StairUp"));
		// The clear is read from the saved prefs file itself, where is_clear_1 is written with a
		// tab before its value.
		Assert.Contains("is_clear_1\t1", File.ReadAllText(PreviewLabs.PlayerPrefs.FilePath));

		// The 25-step waits let the fade finish before the stairs are tapped and again after the
		// move.
		Assert.Contains("Title: TOWN", Do("wait 25", "tap StairUp", "wait 25"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job04_TreasureLettersAndFlagsRevealChestsThatGiveItems()
	{
		// flag_35 is saved before the start. The ChestSuit tap then gives item 41, the Water Suit
		// that Job14 uses against fire, and switches the sprite to chest_open.
		Pref("flag_35", 1);
		Game.Start();
		Assert.Contains("Name: Water Suit", Do("tap ChestSuit"));
		Assert.Equal(1, Mgr.num_item[41]);
		Assert.Equal("chest_open", Find<SpriteRenderer>("ChestSuit").sprite.name);

		GoTo("Tower/Tower01");
		Assert.False(Shown("Stage/StageA/Treasure"));
		// In the tower the treasure starts hidden, and only the Switch tap reveals it.
		Assert.Contains("sound: se_treasure", Do("tap Switch"));
		Assert.True(Shown("Stage/StageA/Treasure"));
		string screen = Do("tap Stage/StageA/Treasure");
		Assert.Contains("Name: Magic Wand", screen);
		Assert.Contains("sound: se_treasure_get", screen);
		Assert.Equal(1, Mgr.num_item[48]);
		// The pickup is recorded twice, as item 48 and in is_treasure_get[7].
		Assert.Equal(1, Mgr.is_treasure_get[7]);
		Assert.Equal("item48", Find<SpriteRenderer>("HeadRightItem").sprite.name);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job05_AnItemShowsOnItsFlagAndIsPickedUp()
	{
		Game.Start();
		Assert.False(Shown("ItemMallet"));
		// The flag is set directly, and one step runs so that the stage can react and show the
		// mallet.
		Mgr.flag[10] = 1;
		Do("wait 1");
		string screen = Do("tap ItemMallet");
		Assert.Contains("HeadRightItem | Name: Mallet | Message: Breaks vases and pillars.", screen);
		Assert.Equal(1, Mgr.num_item[44]);
		// The pickup is saved straight away, because the prefs already hold num_item_44.
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("num_item_44", 0));
		Do("wait 1");
		Assert.Null(GameObject.Find("ItemMallet"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job06_TalkingToCharactersAndThingsSetsFlags()
	{
		Pref("num_item_44", 1); // mallet
		Pref("num_item_49", 1); // beer
		Pref("num_item_19", 1); // for stand B
		Game.Start();
		// Two taps on the same character give its successive lines. The second sets flag 10, the
		// flag that shows the mallet in Job05.
		Assert.Contains("Message: The mallet is on the shelf.", Do("tap CharaOld"));
		Assert.Contains("Message: Break the vase in town with it.", Do("tap CharaOld"));
		Assert.Equal(1, Mgr.flag[10]);
		Assert.Contains("Tower appeared", Do("tap CharaMimi"));
		Assert.Equal(1, Mgr.flag[6]);

		GoTo("Town/Town01");
		Assert.Contains("Beer is it!", Do("tap CharaSake"));
		// The second tap on CharaSake leaves flag 13 at 2.
		Assert.Contains("glub-glub", Do("tap CharaSake"));
		Assert.Equal(2, Mgr.flag[13]);
		Assert.Contains("Message: I am Mimi.", Do("tap CharaMimi2"));
		Do("tap CharaHot", "tap Vase", "tap Pillar");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Mgr.flag[8], Mgr.flag[11], Mgr.flag[50] });
		// The Vase sprite becomes vase1 after the tap, and the mallet saved above is the item that
		// breaks vases and pillars.
		Assert.Equal("vase1", Find<SpriteRenderer>("Vase").sprite.name);

		GoTo("Tower/Tower01");
		// Stand B is filled with item 19, which sets flag 42 and removes the PartsRouya cage.
		Do("tap StandB", "wait 1");
		Assert.Equal(1, Mgr.flag[42]);
		Assert.Null(GameObject.Find("PartsRouya"));
		Do("tap MenuBtnRefresh", "wait 25"); // the cage stays open, the stand filled
		Assert.Null(GameObject.Find("PartsRouya"));
		Assert.Equal("stand1", Find<SpriteRenderer>("StandB").sprite.name);
		Assert.Contains("Message: Click.", Do("tap Switch"));
		Assert.Equal("switch1", Find<SpriteRenderer>("Switch").sprite.name);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job07_TravelByBuildingsDoorsAndTheMagicSquare()
	{
		Pref("stage_code", "Town/Town01");
		foreach (int item in new[] { 8, 9, 48, 62 }) Pref("num_item_" + item, 1);
		Pref("flag_12", 1);
		Game.Start();
		// A first tap on a building only selects it, showing its text and the SelectorBuild
		// marker. A second tap travels.
		string screen = Do("tap BuildField");
		Assert.Contains("HeadRightBuild | Title: FIELD | Message: A field with a strange bomb. | Message2: Tap again to go.", screen);
		Assert.NotNull(GameObject.Find("Stage/StageA/SelectorBuild"));
		Assert.Contains("Every blow here winds", Do("tap BuildField", "wait 25"));

		GoTo("Town/Town01");
		Do("tap BuildRock");
		// A single rock tap sets flag 21. Two more taps and a wait then reach the fire stage.
		Assert.Equal(1, Mgr.flag[21]);
		Assert.Contains("Fire everywhere.", Do("tap BuildRock", "tap BuildRock", "wait 25"));
		GoTo("Town/Town01");
		Assert.Contains("The invisible envoy", Do("tap BuildAirport", "tap BuildAirport", "wait 25"));
		GoTo("Town/Town01");
		Assert.Contains("The cat you were looking for.", Do("tap BuildRainbow", "tap BuildRainbow", "wait 25"));

		GoTo("House/House01");
		screen = Do("tap Door", "wait 25");
		// The door trip shows an interstitial ad before the destination's text.
		Assert.Contains("interstitial ad shown", screen);
		Assert.Contains("A bomb hides among the enemies.", screen);
		GoTo("Tower/Tower01");
		Assert.Contains("Title: LAST ROOM", Do("tap MagicSquare", "wait 25"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job08_ItemMenuShowsOwnedItemsAndTheSelectedOne()
	{
		Pref("num_item_1", 3);
		Game.Start();
		Assert.Contains("Title: ITEM", Do("tap MenuBtnItem"));
		// Three wallets are owned, so the first slot renders with a count of 3 and the second
		// stays hidden.
		Assert.True(Find<Renderer>("MItem/MItemItem1").enabled);
		Assert.False(Find<Renderer>("MItem/MItemItem2").enabled);
		string screen = Do("tap MItem/MItemItem1");
		Assert.Contains("HeadRightItem | Name: Gold Wallet(3) | Message: Holds up to 10,000 gold.", screen);
		Assert.Contains("sound: se_select", screen);
		Assert.Equal("item1", Find<SpriteRenderer>("HeadRightItem").sprite.name);
		// The selector moves to the x of the tapped slot.
		Assert.Equal(GameObject.Find("MItem/MItemItem1").transform.position.x, GameObject.Find("MItemSelector").transform.position.x);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job09_ShopBuysOnceOrInBulkAtDoublingPrices()
	{
		Pref("player_gold", 1000);
		Game.Start();
		Assert.Contains("MShop | Hp: 10 | Str: 1 | Def: 1 | Speed: 1 | Luck: 1 | HpPrice: 100 | StrPrice: 100", Do("tap MenuBtnShop"));
		// One Str buy costs the 100 shown, so 1000 drops to 900 and the price doubles to 200.
		string screen = Do("tap MShop/BuyStr");
		Assert.Contains("Str: 2", screen);
		Assert.Contains("StrPrice: 200", screen);
		Assert.Contains("Gold: 900", screen);
		Assert.Contains("sound: se_buy", screen);

		screen = Do("tap MShop/BuyHpAll", "wait 1"); // 100 + 200 + 400
		Assert.Contains("Hp: 40", screen); // 10 a step, as a single buy
		Assert.Contains("HpPrice: 800", screen);
		// The bulk buy pays 100 + 200 + 400 = 700, leaving 200. That is less than the next price
		// of 800, so it stops after three steps.
		Assert.Contains("Gold: 200", screen);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job10_SettingsSwitchResetKeepsTheRewardAndLinksOpen()
	{
		Pref("player_gold", 500);
		Game.Start();
		Assert.Contains("Title: SETTING", Do("tap MenuBtnSetting"));
		// Ura is tapped 100 times, which sets flag 52. The flag survives the reset below, and
		// Job18 uses it.
		for (int i = 0; i < 100; i++) Do("tap MSetting/Ura");
		Assert.Equal(1, Mgr.flag[52]);
		Do("tap MSetting/SoundOff", "tap MSetting/MoveFadeOff", "tap MSetting/FlashOff");
		// Turning sound off drops the global listener volume to zero.
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Mgr.isMoveFade || Mgr.isFlash);
		// The link taps are checked only through the address reported as opened.
		string screen = Do("tap MSetting/Website", "tap MSetting/OtherGame");
		Assert.Contains("address opened: http://www.developer.example/", screen);
		Assert.Contains("address opened: https://play.google.com/store/apps/developer?id=examplesoft", screen);

		// Here the reset asks for confirmation first. ProgressRuleTests shows a non-phone platform
		// skipping this dialog.
		Assert.Contains("DIALOG Would you like to reset", Do("tap MSetting/Reset"));
		screen = Do("yes");
		// The confirmation can appear in the yes screen or one step later, so both texts are
		// joined.
		Assert.Contains("DIALOG I reset it.", screen + Do("wait 1"));
		Assert.Contains("Gold: 0", screen);
		// The reset clears gold but keeps flag 52 and the saved sound and move-fade settings
		// turned off above.
		Assert.Equal(1, Mgr.flag[52]);
		Assert.False(PreviewLabs.PlayerPrefs.GetBool("is_sound", true));
		Assert.False(PreviewLabs.PlayerPrefs.GetBool("is_move_fade", true));
		Assert.Null(GameObject.Find("MSetting"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job11_RefreshRebuildsTheStageAndEscapeLeavesTheMenu()
	{
		Game.Start();
		Do("tap Enemy001", "wait 30");
		Assert.Null(GameObject.Find("Enemy001"));
		// The refresh rebuilds the stage, so the killed Enemy001 is back.
		Assert.Contains("sound: se_refresh", Do("tap MenuBtnRefresh", "wait 25"));
		Assert.NotNull(GameObject.Find("Enemy001"));
		// The old stage is kept by reference. After Space is held, the overloaded Unity == reports
		// the destroyed object as null, which proves a new StageA was built.
		GameObject stage = GameObject.Find("Stage/StageA");
		EngineHost.HoldKey(KeyCode.Space, 1);
		Do("wait 25");
		Assert.True(stage == null, "Space rebuilt the stage");
		Assert.NotNull(GameObject.Find("Stage/StageA"));

		Do("tap MenuBtnShop");
		// An open menu clears Mgr.isActive. Escape closes it and sets isActive back.
		Assert.False(Mgr.isActive);
		Assert.Contains("Title: MY HOUSE", Do("key Escape", "wait 1"));
		Assert.Null(GameObject.Find("MShop"));
		Assert.True(Mgr.isActive);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job12_DeathOffersAContinueYesRevivesNoGoesHome()
	{
		Pref("stage_code", "Field/Field01");
		Game.Start();
		// With hp 1 any enemy blow is fatal, and speed 0 leaves the first strike to the enemy.
		Hero.hp = 1;
		Hero.speed = 0;
		Find<Enemy>("Enemy003").speed = 1000000000000000L; // the enemy strikes
		Assert.Contains("sound: se_damage_dead", Do("tap Enemy003"));
		Assert.True(Hero.isDead);
		// is_deadProcess is saved at death. ProgressRuleTests restarts with it still set to show
		// the clears being wiped.
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("is_deadProcess", 0));
		// The death text appears within 30 steps, but the Continue choice only appears after 90
		// more.
		Assert.Contains("PLAYER IS DEAD", Do("wait 30"));
		Assert.Null(GameObject.Find("Continue"));
		Do("wait 90");
		Assert.NotNull(GameObject.Find("Continue/Yes"));

		// The 41 steps cover the rewarded ad. A Finished result revives the hero at full hp.
		string screen = Do("tap Continue/Yes", "wait 41");
		Assert.Contains("ad shown: rewardedVideoZone (Finished)", screen);
		Assert.Contains("DIALOG Continue completion!", screen);
		Assert.False(Hero.isDead);
		Assert.Equal(Hero.hp_max, Hero.hp);
		Do("close");

		Hero.hp = 1;
		Do("tap Enemy003", "wait 120");
		// This time the death is answered No, which goes home and saves is_deadProcess as 0.
		screen = Do("tap Continue/No", "wait 41", "wait 25");
		Assert.Contains("Title: MY HOUSE", screen);
		Assert.False(Hero.isDead);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("is_deadProcess", 1));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job13_SpecialEnemiesBossFireAndBombs()
	{
		Pref("stage_code", "Tower/Tower01");
		Game.Start();
		EnemyBoss boss = Find<EnemyBoss>("EnemyBoss");
		Assert.Contains("sound: bgm_boss (loop)", Report);
		Assert.Equal(Mgr.max, boss.def); // no item 18: out of reach
		// The boss's def and hp are lowered so that one tap beats it.
		boss.def = 0;
		boss.hp = 1;
		StrongHero();
		Do("tap EnemyBoss", "wait 30");
		// The boss kill sets flag 12 to 1 and flag 32 to 3.
		Assert.Equal(new[] { 1, 3 }, new[] { Mgr.flag[12], Mgr.flag[32] });
		// Only the last bgm line in the report is checked, so the boss track must have been
		// replaced by the main one.
		Assert.EndsWith("sound: bgm_main (loop)", Report.Split('\n').Last(l => l.Contains("bgm")));

		// Item 41 is owned before entering the fire stage. The fire enemy there has hp 10 and def
		// equal to the hero's str.
		Mgr.num_item[41] = 1;
		GoTo("Fire/Fire01");
		Assert.Contains("Rank: RANK 3", Game.Screen());
		Assert.Equal(10, Find<EnemyFire>("EnemyFire").hp);
		Assert.Equal(Hero.str, Find<EnemyFire>("EnemyFire").def);

		GoTo("Field/Field02");
		// Eight taps only turn EnemyJigen to jigen1. The ninth tap kills the hero and takes
		// Enemy004's hp to zero.
		for (int i = 0; i < 8; i++) Do("tap EnemyJigen");
		Assert.Equal("jigen1", Find<SpriteRenderer>("EnemyJigen").sprite.name);
		Assert.False(Hero.isDead);
		Do("tap EnemyJigen");
		Assert.True(Hero.isDead);
		Assert.Equal(0, Find<Enemy>("Enemy004").hp);

		GoTo("Field/Field01");
		StrongHero();
		// The bomb kills both the hero and Enemy003 in one tap.
		Do("tap EnemyBomb");
		Assert.True(Hero.isDead);
		Assert.Equal(0, Find<Enemy>("Enemy003").hp);
		Assert.Equal(2, Mgr.clear_cnt); // blown up, not defeated: the stage is not cleared
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job14_AFireStageBurnsWithoutTheWaterSuit()
	{
		Pref("stage_code", "Fire/Fire01");
		Pref("player_hp", 1000);
		Pref("player_hp_max", 1000);
		string screen = Game.Start();
		Assert.Contains("Message: Hot! You burn without the water suit.", screen);
		long hp = Hero.hp;
		// At 1000 hp each burn takes 10, and 60 steps are 10 burns, so 100 hp in all.
		screen = Do("wait 60");
		Assert.Equal(hp - 100, Hero.hp); // 1% every 6 steps
		Assert.Contains("sound: se_damage", screen);

		// Once item 41 is owned the burning stops, and the next 60 steps leave hp unchanged.
		Mgr.num_item[41] = 1;
		Do("wait 60");
		Assert.Equal(hp - 100, Hero.hp);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job15_IdleGainsCatchUpTheTimeAway()
	{
		// The saved target time is 10 seconds in the past, so the start catches up about 10
		// seconds of idle gains.
		Pref("target_ticks", DateTime.Now.Ticks - 10 * TimeSpan.TicksPerSecond);
		Pref("num_item_1", 2); // wallet: up to 1,000
		Pref("num_item_6", 1); // crystal: 1% of 100 a second
		Pref("num_item_7", 3); // gold pod: 3 a second
		Pref("player_hp", 1);
		Pref("player_hp_max", 100);
		string screen = Game.Start();
		// The crystal heals 1 hp a second from 1, so hp - 1 is the number of seconds counted. The
		// range allows up to 12 for time spent starting.
		long seconds = Hero.hp - 1;
		Assert.InRange(seconds, 10, 12);
		// At 3 gold a second, at most 36 is earned, well under the wallet's 1,000 cap.
		Assert.Equal(3 * seconds, Hero.gold);
		Assert.Contains("Gold: " + Hero.gold, screen);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job16_ProgressIsSavedAndLoadedAndExported()
	{
		Game.Start();
		Do("tap Enemy001");
		GoTo("Town/Town01");
		// Restart reloads from the saves, so the town and exp 7 come back after the kill and the
		// move.
		string screen = Restart();
		Assert.Contains("Title: TOWN", screen);
		Assert.Contains("Exp: 7", screen);
		// The export is colon-separated text, and its leading fields, including Town/Town01, are
		// compared literally.
		Assert.StartsWith("2:Town/Town01:1:0:7:10:10:5:5:5:5:100:", Do("export"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job17_EndingsBadTrueAndTheSecondTrue()
	{
		Pref("stage_code", "Sky/Sky01");
		Game.Start();
		// Beating the sky enemy saves the stage code as the house and gives item 51 before the bad
		// ending loads.
		Do("tap EnemySky", "wait 30");
		Assert.Equal("House/House01", PreviewLabs.PlayerPrefs.GetString("stage_code", ""));
		Assert.Equal(1, Mgr.num_item[51]);
		Assert.Contains("scene loaded: Endingbad", Do("wait 130"));

		// Restart's setup action writes prefs before the new start.
		Restart(() => Pref("stage_code", "End/End01"));
		Assert.Contains("scene loaded: Endingtrue\n", Do("tap Cat", "wait 130"));

		// Owning all 18 items from 63 to 80 turns the cat's ending into the second true ending.
		Restart(() => { Pref("stage_code", "End/End01"); for (int i = 63; i <= 80; i++) Pref("num_item_" + i, 1); });
		string screen = Do("tap Cat", "wait 130", "wait 100");
		Assert.Contains("scene loaded: Endingtrue2", screen);
		Assert.Contains("picture Endingtrue2Image1", screen);
		Assert.Contains("DIALOG Thank you for playing.Please give me the app review!", Do("wait 3000"));
		// Yes opens the store page and shows the final note, and flag 52 is saved as 1.
		screen = Do("yes");
		Assert.Contains("address opened: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", screen);
		Assert.Contains("DIALOG Thank you for playing. When you tap the main character", screen);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("flag_52", 0));
		Assert.Contains("scene loaded: Title", Do("close", "wait 1"));
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void Job18_TappingTheHeroCollectsEveryEnemysReward()
	{
		// With flag 52 set, tapping Player collects each enemy's gold and exp while the enemies
		// stay in place.
		Pref("flag_52", 1);
		Pref("num_item_1", 1);
		string screen = Game.Start();
		screen = Do("tap Player");
		Assert.Contains("Gold: 3 | Exp: 4", screen); // Enemy001 and Enemy002: gold 1 + 2, exp 3 + 3
		Assert.NotNull(GameObject.Find("Enemy001"));
		Assert.NotNull(GameObject.Find("Enemy002"));
		Assert.DoesNotContain("exception", Report);
	}
}
