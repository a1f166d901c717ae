using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartLoadsTheSaveBuildsHomeAndShowsStats()
	{
		PreviewLabs.PlayerPrefs.SetString("player_gold", "1234567");
		string screen = Game.Start();
		Assert.Contains("Gold: 1,234,567", screen);
		Assert.Contains("Title: MY HOUSE", screen);
		Assert.Contains("sound: bgm_main (loop)", screen);
		Assert.NotNull(GameObject.Find("Stage/StageA/Enemy001"));
		Assert.DoesNotContain("exception", Report);
	}
}
