/*
 * Checks the damage a tap on an enemy deals and the levels, stats, exp and gold Player.EnemyBuster
 * grants. Each test starts the game through GameTest, sets the hero's or enemy's fields directly,
 * and then reads the result from those fields, from the printed output of Do, or from the report.
 */
using UnityEngine;
using Xunit;

/// <summary>The damage rule of Enemy.Attack and the rewards of Player.EnemyBuster.</summary>
public class FightRuleTests : GameTest
{
	/// <summary>Enemy002 (hp 8, luck 2) with the given defence; the hero (str 5, luck 1) strikes first, never critically.</summary>
	static Enemy Foe(long def)
	{
		Game.Start();
		StrongHero(5);
		// Luck 1 keeps the hero's blow from being critical unless a test lowers the foe's luck, as
		// the critical test does.
		Hero.luck = 1;
		Enemy foe = Find<Enemy>("Enemy002");
		foe.def = def;
		return foe;
	}

	[Fact]
	public void AHitDownToMinusHpMaxDealsOne()
	{
		Foe(12); // 5 - 12 - 1 = -8 = -hp_max
		Assert.Contains("HeadRightEnemy | Hp: 7", Do("tap Enemy002"));
		// A Slash clone exists only after a blow lands, so finding it or not tells whether damage
		// was dealt.
		Assert.NotNull(GameObject.Find("Slash(Clone)"));
	}

	[Fact]
	public void AHitBelowMinusHpMaxDealsNothing()
	{
		Foe(13); // 5 - 13 - 1 = -9
		Assert.Contains("HeadRightEnemy | Hp: 8", Do("tap Enemy002"));
		Assert.Null(GameObject.Find("Slash(Clone)"));
	}

	[Fact]
	public void ACriticalDoublesAndAddsATenthPerItem5()
	{
		Pref("num_item_5", 3);
		Enemy foe = Foe(0);
		Hero.str = 20;
		foe.luck = 1; // the hero's roll 1 reaches it: critical
		foe.hp = 1000;
		Do("tap Enemy002");
		Assert.Equal(1000 - (22 * 2 + 22 / 10 * 3), foe.hp);
		Assert.NotNull(GameObject.Find("SlashB(Clone)"));
	}

	[Fact]
	public void AnEnemysBlowIsAtLeastOne()
	{
		Game.Start();
		Hero.speed = 0;
		Find<Enemy>("Enemy002").speed = 1000000000000000L; // the enemy strikes: 3 - 5 = -2
		Assert.Contains("sound: se_damage", Do("tap Enemy002"));
		// The hero's hp falls by exactly the raised minimum of 1, to 9, and the enemy keeps all 8
		// of its hp.
		Assert.Equal(9, Hero.hp);
		Assert.Equal(8, Find<Enemy>("Enemy002").hp);
	}

	[Fact]
	public void ADeficitGivesSeveralLevelsAtOnce()
	{
		Game.Start();
		Hero.EnemyBuster(40, 0, 0, 1); // exp 10 - 40 = -30, a level each 10: 30 / 10 + 1 = 4
		Assert.Equal(new long[] { 5, 10, 50, 9 }, new[] { Hero.level, Hero.exp, Hero.hp_max, Hero.str });
		Assert.Contains("sound: se_levelup", Report);
	}

	[Fact]
	public void EnemyDefenceShortensTheStepButNotBelowTheLevel()
	{
		Game.Start();
		Hero.level = 10;
		Hero.EnemyBuster(12, 0, 95, 1); // exp -2, step 100 - 95 raised to the level 10
		Assert.Equal(11, Hero.level);
		Assert.Equal(8, Hero.exp);
	}

	[Theory]
	[InlineData(121, 100)]
	[InlineData(127, 1000)]
	[InlineData(129, 10000)]
	[InlineData(131, 100000)]
	[InlineData(132, 500000)]
	[InlineData(133, 1000000)]
	[InlineData(134, 5000000)]
	[InlineData(135, 30000000)]
	public void SpecialCodesDivideTheStep(int code, long divisor)
	{
		Game.Start();
		Hero.level = 1000000000;
		Hero.exp = 1;
		Hero.EnemyBuster(2, 0, 1, code); // step (level * 10 - def 1) / divisor
		Assert.Equal(1000000001, Hero.level);
		// Step is 1000000000 * 10 - 1; exp 1 minus the gain of 2 leaves a deficit of 1, so there
		// is one level and exp becomes step / divisor - 1. For divisor 100 that is 99999999 - 1 =
		// 99999998.
		Assert.Equal((10000000000L - 1) / divisor - 1, Hero.exp);
	}

	[Fact]
	public void ASpecialCodeAtALowLevelStillGivesLevels()
	{
		Game.Start();
		Hero.exp = 1;
		Hero.EnemyBuster(3, 0, 1, 121); // step 10 - 1 = 9, / 100 = 0, kept at 1: 2 / 1 + 1 = 3 levels
		Assert.Equal(4, Hero.level);
		Assert.Equal(1, Hero.exp);
	}

	[Fact]
	public void Code136MaxesEveryStat()
	{
		Game.Start();
		Hero.exp = 1;
		Hero.EnemyBuster(1, 0, 1, 136);
		long max = Mgr.max;
		Assert.Equal(new[] { max, max, max, max, max, max, max }, new[] { Hero.level, Hero.hp_max, Hero.hp, Hero.str, Hero.def, Hero.speed, Hero.luck });
	}

	[Fact]
	public void StatsStopAtMaxAndAMaxLevelGainsNoExp()
	{
		Game.Start();
		Hero.str = long.MaxValue; // the rise wraps past the long range
		Hero.exp = 1;
		Hero.EnemyBuster(1, 0, 0, 1);
		Assert.Equal(2, Hero.level);
		Assert.Equal(Mgr.max, Hero.str);

		Hero.level = Mgr.max;
		Hero.EnemyBuster(1000, 0, 0, 1);
		Assert.Equal(Mgr.max, Hero.level);
		Assert.Equal(Mgr.max, Hero.exp);
	}

	[Fact]
	public void GoldIsClampedToTheWallet()
	{
		Pref("player_gold", 50);
		Game.Start();
		Hero.EnemyBuster(0, 30, 0, 1);
		Assert.Equal(0, Hero.gold); // no wallet: nothing to keep it in
		Mgr.num_item[1] = 1;
		Hero.EnemyBuster(0, 500, 0, 1);
		Assert.Equal(100, Hero.gold);
	}
}
