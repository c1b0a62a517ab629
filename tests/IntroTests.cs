/*
 * Checks the start-up path. The intro level is still loaded after the first wait and the table
 * level after the second. A sign-in message from the web page becomes the first user, and four
 * multiplier ramp entries then go out to the page as a statistics call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class IntroTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts from a reset game.
	/// </summary>
	public IntroTests() { TestSupport.ResetGame(); }

	[Fact]
	public void IntroPlaysThenTheTableLevelLoads()
	{
		Host.Start(false);
		Host.Command("wait 10");
		Assert.Equal(0, Engine.loadedLevel);
		Host.Command("wait 10");
		Assert.Equal(1, Engine.loadedLevel);
	}

	[Fact]
	public void WebPageSignsInTheUserAndGetsStatistics()
	{
		Host.Start(false);
		List<string> lines = new List<string>();
		Engine.log = lines.Add;
		Host.Command("wait 1");
		Host.Command("page KongregateAPI OnKongregateAPILoaded 7|Ann|tok");
		Host.Command("wait 20");
		Assert.Equal("Ann", ApplicationFactory.DTO.users[0].userName);
		foreach (string line in new[] { "click startButton", "wait 2", "key Return", "wait 1" }) Host.Command(line);
		for (int i = 0; i < 4; i++) Host.Command("enter MultiplierRampController");
		Assert.Contains("ExternalCall: kongregate.stats.submit(multiplier_maxed, 1)", lines);
	}
}
