/*
 * Checks the shop's limits: buys the gold cannot cover, the MaxUp cap on hp_up for single and bulk
 * buys, and the dash shown in place of a price once a stat is maxed.
 */
using UnityEngine;
using Xunit;

/// <summary>The shop's refusals and caps.</summary>
public class ShopRuleTests : GameTest
{
	/// <summary>
	/// This is the cap the tests expect hp_up to stop at.
	/// </summary>
	const long MaxUp = 99999999999999L;

	[Fact]
	public void ABuyTheGoldCannotPayIsRefused()
	{
		Pref("player_gold", 50);
		Game.Start();
		Do("tap MenuBtnShop");
		// With 50 gold against a price of 100 the button renders disabled, and neither tap changes
		// str_up or gold.
		Assert.False(Find<Renderer>("MShop/BuyStr").enabled);
		string screen = Do("tap MShop/BuyStr", "tap MShop/BuyStrAll", "wait 2");
		Assert.DoesNotContain("se_buy", screen);
		Assert.Equal(1, Hero.str_up);
		Assert.Equal(50, Hero.gold);
	}

	[Fact]
	public void ASingleHpBuyIsClampedAtTheCapThenShowsDash()
	{
		Pref("player_gold", 1000);
		// hp_up starts 5 short of MaxUp. The 10-step buy is clamped to MaxUp but still costs the
		// full 100, after which the price shows a dash and a further tap costs nothing.
		Pref("player_hp_up", MaxUp - 5);
		Game.Start();
		Do("tap MenuBtnShop");
		Assert.Contains("HpPrice: -", Do("tap MShop/BuyHp"));
		Assert.Equal(MaxUp, Hero.hp_up);
		Assert.Equal(900, Hero.gold);
		Do("tap MShop/BuyHp");
		Assert.Equal(900, Hero.gold);
	}

	[Fact]
	public void ABulkBuyStopsAtTheCap()
	{
		Pref("player_gold", 1000);
		// At 2 below the cap with a price of 1, the bulk buy could afford many steps, but the
		// first one clamps to MaxUp and the buying stops.
		Pref("player_hp_up", MaxUp - 2);
		Pref("player_hp_price", 1);
		Game.Start();
		Do("tap MenuBtnShop");
		Assert.Contains("HpPrice: -", Do("tap MShop/BuyHpAll", "wait 1"));
		Assert.Equal(MaxUp, Hero.hp_up);
		Assert.Equal(1000 - 1, Hero.gold); // one step of 10, clamped
		Assert.Equal(100f, GameObject.Find("MShop/waitplease").transform.position.x);
	}

	[Fact]
	public void AStatAtMaxShowsDash()
	{
		// Luck saved past any cap shows a dash, while the other prices are unaffected.
		Pref("player_luck", 999999999999999999L);
		Game.Start();
		string screen = Do("tap MenuBtnShop");
		Assert.Contains("LuckPrice: -", screen);
		Assert.Contains("StrPrice: 100", screen);
	}
}
