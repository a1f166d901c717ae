/*
 * Checks stage rules mostly through Mgr and the stage objects directly. The rules cover clearing
 * only once, treasure letters that wait on the stage's required item, and flags that show, hide,
 * set or replace text. They also cover the white clear flash's timing and the fire's damage
 * backlog. Several tests set a flag and then rebuild the stage with MenuBtnRefresh to see the rule
 * applied.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Clear counts, treasure letters, conditions, the white flash and the fire.</summary>
public class StageRuleTests : GameTest
{
	[Fact]
	public void AStageClearsOnlyOnce()
	{
		Game.Start();
		StrongHero();
		// After the first clear the stage is re-entered and cleared again. clear_cnt counts down
		// to 0, but se_clear is reported once and control stays active.
		Do("tap Enemy001", "tap Enemy002", "wait 25");
		GoTo("House/House01");
		Do("tap Enemy001", "tap Enemy002");
		Assert.Equal(0, Mgr.clear_cnt); // counted down again, but
		Assert.True(Mgr.isActive, "no second flash");
		Assert.Equal(1, EngineHost.Reported.Count(l => l == "sound: se_clear"));
	}

	[Fact]
	public void TreasureLettersNeedTheStagesRequiredItem()
	{
		Game.Start();
		// With have_item_id set to 51, letters count only while item 51 is owned. "AB" added
		// without it is ignored, and afterwards "A" then "B" reveal the treasure.
		Object.FindObjectOfType<Stage>().have_item_id = 51;
		Mgr.AddTreasureStr("AB");
		Assert.False(Shown("Stage/StageA/Treasure"));
		Mgr.num_item[51] = 1;
		Mgr.AddTreasureStr("A");
		Assert.False(Shown("Stage/StageA/Treasure"));
		Mgr.AddTreasureStr("B");
		Assert.True(Shown("Stage/StageA/Treasure"));
	}

	[Fact]
	public void FlagShowKeepsADoorOnlyWithItsFlag()
	{
		Pref("stage_code", "Town/Town01");
		Game.Start();
		Assert.Null(GameObject.Find("DoorTower"));
		Mgr.flag[14] = 1;
		// The refresh rebuilds the stage, so flag 14 now keeps the door.
		Do("tap MenuBtnRefresh", "wait 25");
		Assert.True(Shown("DoorTower"));
	}

	[Fact]
	public void FlagHideRemovesABuildingWithItsFlag()
	{
		Pref("stage_code", "Town/Town01");
		Game.Start();
		Assert.True(Shown("BuildField"));
		Mgr.flag[16] = 1;
		Do("tap MenuBtnRefresh", "wait 25");
		Assert.Null(GameObject.Find("BuildField"));
	}

	[Fact]
	public void FlagOnSetsItsFlagWhenTheStageIsEntered()
	{
		Game.Start();
		Assert.Equal(0, Mgr.flag[15]);
		GoTo("Town/Town01");
		// Entering the town sets flag 15.
		Assert.Equal(1, Mgr.flag[15]);
	}

	[Fact]
	public void FlagMessageReplacesTheStagesAndACharactersText()
	{
		Pref("stage_code", "Town/Town01");
		Pref("flag_14", 1);
		Pref("flag_21", 1);
		Assert.Contains("Message: The drunk spoke of a tower to the east.", Game.Start());
		GoTo("House/House01");
		// Flag 21 changes CharaOld's line, and the tap sets flag 16, the flag that removes
		// BuildField in the test above.
		Assert.Contains("Message: You broke the rock! The fire lies beyond.", Do("tap CharaOld"));
		Assert.Equal(1, Mgr.flag[16]);
	}

	[Fact]
	public void TheClearFlashPulsesSixTimesThenGivesControlBack()
	{
		Game.Start();
		SpriteRenderer white = Find<SpriteRenderer>("White");
		// DelClearCnt(2) starts the clear flash directly. The list starts with 0 so that a first
		// frame at full alpha still counts as a rise.
		Mgr.DelClearCnt(2);
		List<float> alphas = new List<float> { 0f, white.color.a };
		// Frames run one at a time until control returns, capped at 100 samples.
		while (!Mgr.isActive && alphas.Count < 100) {
			EngineHost.RunFrames(1);
			alphas.Add(white.color.a);
		}
		Assert.Equal(6, Enumerable.Range(1, alphas.Count - 1).Count(i => alphas[i] == 1f && alphas[i - 1] == 0f));
		// Two entries were added before the loop, so Count - 2 is the number of frames run.
		Assert.Equal(23, alphas.Count - 2); // frames until control comes back
		Assert.Equal(100f, white.transform.position.y);
	}

	[Fact]
	public void WithTheFlashOffAClearKeepsControl()
	{
		Pref("is_flash", false);
		Game.Start();
		// With the flash off, the clear keeps isActive, White stays at y 100, and the stairs still
		// show.
		Mgr.DelClearCnt(2);
		Assert.True(Mgr.isActive);
		Assert.Equal(100f, GameObject.Find("White").transform.position.y);
		Assert.True(Shown("StairUp"));
	}

	[Fact]
	public void FireBurnsItsBacklogInOneHitOfAtMostAllHp()
	{
		Pref("stage_code", "Fire/Fire01");
		Pref("player_hp", 1000);
		Pref("player_hp_max", 1000);
		Game.Start();
		long hp = Hero.hp;
		Mgr.isActive = false; // as while a menu is open or a fade runs
		Do("wait 60");
		// While inactive, the 60 steps deal no damage.
		Assert.Equal(hp, Hero.hp);
		Mgr.isActive = true;
		Do("wait 1");
		Assert.Equal(hp - 100, Hero.hp); // 60 steps held back, one hit of 10%

		// hp is set to 2000, above the 1000 max, so the capped hit ends at exactly 1000 rather
		// than at zero. 117% of 1000 would be 1170, and the cap makes it 1000.
		Hero.hp = 2000;
		Mgr.isActive = false;
		Do("wait 700");
		Mgr.isActive = true;
		Do("wait 1");
		Assert.Equal(1000, Hero.hp); // 117 hits capped at 100%
	}
}
