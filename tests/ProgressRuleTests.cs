/*
 * Checks save rules around an unanswered death, Sky stages and export/import, and how the continue
 * reacts to each ad result. Most tests restart from the saved prefs to prove what was or was not
 * written.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Death left open, the Sky stages, export and import (also of bad text and without the hero), and the ad's answers.</summary>
public class ProgressRuleTests : GameTest
{
	[Fact]
	public void ADeathLeftOpenWipesTheClearsAtTheNextStart()
	{
		Pref("stage_code", "Field/Field01");
		Pref("is_clear_1", 1);
		Pref("player_gold", 40);
		Pref("player_hp_max", 30);
		Game.Start();
		Hero.ExecDead(); // the app is closed before the continue is answered
		// Restarting with is_deadProcess still set sends the hero home with gold 40 kept and hp
		// refilled to the 30 max, and wipes is_clear.
		string screen = Restart();
		Assert.Contains("Title: MY HOUSE", screen);
		Assert.Contains("Gold: 40", screen);
		Assert.Equal(30, Hero.hp);
		Assert.Equal(0, Mgr.is_clear[1]);
		Assert.Equal(0, Mgr.is_deadProcess);
	}

	[Fact]
	public void NothingIsSavedOnASkyStage()
	{
		Game.Start();
		GoTo("Town/Town01");
		GoTo("Sky/Sky01");
		// Gold is changed and saved on a Sky stage, yet the restart shows the town with gold 0.
		Hero.gold = 77;
		Mgr.SavePlayerPrefs();
		string screen = Restart();
		Assert.Contains("Title: TOWN", screen);
		Assert.Contains("Gold: 0", screen);
	}

	[Fact]
	public void ImportingAnExportGivesBackTheSameState()
	{
		Game.Start();
		Do("tap Enemy001", "wait 60");
		// The export is taken after the kill and 60 steps, and the changes that follow must make
		// the later export differ.
		string text = Hero.params_export;
		Mgr.flag[10] = 1;
		Mgr.num_item[44] = 1;
		Hero.gold = 7;
		GoTo("Town/Town01");
		Assert.NotEqual(text, Do("wait 60", "export").Trim());

		// Importing the captured text restores the house, the same export, and flag 10 back at 0.
		string screen = Do("import " + text, "wait 90");
		Assert.Contains("Title: MY HOUSE", screen);
		Assert.Equal(text, Hero.params_export);
		Assert.Equal(0, Mgr.flag[10]);

		Hero.params_import = "1:House/House01:99:x"; // too few fields and a non-number: nothing changes
		Do("wait 120");
		// The rejected import text is still cleared after the wait.
		Assert.Equal(string.Empty, Hero.params_import);
		Assert.Equal(text, Hero.params_export);
		Assert.DoesNotContain("exception", Report);
	}

	[Fact]
	public void ExportAndImportWithoutTheHeroSayThereIsNone()
	{
		Pref("stage_code", "Sky/Sky01");
		Game.Start();
		Assert.Contains("scene loaded: Endingbad", Do("tap EnemySky", "wait 160"));
		// Once the bad ending has loaded there is no hero, so both commands return only this fixed
		// line.
		Assert.Equal("no hero in this scene\n", Do("export"));
		Assert.Equal("no hero in this scene\n", Do("import junk"));
	}

	[Fact]
	public void ResetAwayFromPhonesActsAtOnceWithoutADialog()
	{
		// The platform is set before the start, so the reset takes the non-dialog path.
		EngineHost.Platform = RuntimePlatform.WindowsPlayer;
		Pref("player_gold", 500);
		Game.Start();
		string screen = Do("tap MenuBtnSetting", "tap MSetting/Reset", "wait 25");
		Assert.DoesNotContain("DIALOG", screen);
		Assert.Contains("Gold: 0", screen);
		Assert.Null(GameObject.Find("MSetting"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "Skip...")]
	[InlineData(ShowResult.Failed, "Error...")]
	public void AnAdNotWatchedToTheEndOffersTheContinueAgain(ShowResult result, string message)
	{
		// The ad result is set before the start. Skipped and Failed both leave the hero dead and
		// offer Continue again.
		EngineHost.AdResult = result;
		Game.Start();
		Hero.ExecDead();
		string screen = Do("wait 120", "tap Continue/Yes", "wait 41");
		Assert.Contains("ad shown: rewardedVideoZone (" + result + ")", screen);
		Assert.Contains("DIALOG " + message + " [Close]", screen);
		Assert.True(Hero.isDead);
		Do("close", "wait 1");
		Assert.NotNull(GameObject.Find("Continue/Yes"));
		Assert.True(Hero.isDead);
	}
}
