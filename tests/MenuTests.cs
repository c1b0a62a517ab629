/*
 * Drives the menus through typed Host commands and checks what Host.Show then reports. It covers
 * camera views and ball tracking, local high scores after a three-ball game, creating and choosing
 * an offline user, the table guide's back button, and quit. Run resets the game before each
 * sequence, so every test starts from the intro. Shows matches Show's lines for displays under the
 * component manager by path and, optionally, by quoted text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu jobs, driven through the example as typed commands.
public class MenuTests
{
	/// <summary>
	/// Waits for the table, starts a game, then opens the pause menu. Every test here but the local
	/// high-score one begins with these commands.
	/// </summary>
	static readonly string[] openMenu = { "wait 20", "click startButton", "wait 2", "click pauseButton" };

	// Runs the commands from a fresh start; every one but "show" must find what it names. Gives the last "show".
	static List<string> Run(params string[] commands)
	{
		TestSupport.ResetGame();
		Host.Start(false);
		List<string> shown = new List<string>();
		foreach (string command in commands)
		{
			List<string> result = Host.Command(command).ToList();
			if (command == "show") shown = result;
			else Assert.Empty(result);
		}
		return shown;
	}

	static bool Shows(List<string> shown, string path, string text = null)
	{
		// A line matches only when the full path is followed by " at ". So "rootMenu" matches the
		// rootMenu line itself but not "rootMenu/HighScoreMenuOpen at ...". With text given, the
		// line must also end in that text in quotes.
		return shown.Any(l => l.StartsWith("ui MELVIZOComponentManager/" + path + " at ") && (text == null || l.EndsWith(" \"" + text + "\"")));
	}

	[Fact]
	public void CameraMenuChangesTheViewAndBallTracking()
	{
		// View 2 is picked, then ball tracking is clicked after a wait. The checks expect each
		// item to show one of its yes/no checkboxes and not the other.
		List<string> shown = Run(openMenu.Concat(new[] { "click CameraMenuOpen", "click view_2", "wait 1", "click ball_tracking", "show" }).ToArray());
		Assert.Equal("CAM_VIEW_2", ApplicationFactory.DTO.cameraViewDescriptionCurrent);
		Assert.Contains("camera at 0,17,-18.2 CAM_VIEW_2", shown);
		Assert.True(Shows(shown, "cameraMenu/view_2/checkbox_yes"));
		Assert.True(Shows(shown, "cameraMenu/view_4/checkbox_no"));
		Assert.False(Shows(shown, "cameraMenu/view_4/checkbox_yes"));
		Assert.True(Shows(shown, "cameraMenu/ball_tracking/checkbox_no"));
		Assert.False(Shows(shown, "cameraMenu/ball_tracking/checkbox_yes"));
	}

	[Fact]
	public void LocalHighScoresListTheGameUnderTheUsersName()
	{
		List<string> commands = new List<string> { "wait 20", "click startButton", "wait 2" };
		// Three balls are launched and each is lost through the ball-out collider. Only the first
		// hits the pirate bumpers, so the game ends at 1000, the value later read from the list
		// and from PlayerPrefs key n0hs0.
		for (int ball = 1; ball <= 3; ball++)
		{
			commands.Add("key Return");
			commands.Add("wait 1");
			if (ball == 1) commands.Add("hit PIRATE_BUMPERS");
			commands.Add("wait 16");
			commands.Add("hit BallOutCollider");
			commands.Add("wait 10");
		}
		commands.AddRange(new[] { "click NewGameButtonInterpreter", "wait 1", "click pauseButton", "click HighScoreMenuOpen", "show" });
		List<string> shown = Run(commands.ToArray());
		Assert.True(Shows(shown, "highScoresMenu/list/score1/username", "Guest"));
		Assert.True(Shows(shown, "highScoresMenu/list/score1/score", "0000001000"));
		Assert.True(Shows(shown, "highScoresMenu/list/score2/username", "No Score Yet"));
		Assert.Equal(1000, PlayerPrefs.GetInt("n0hs0"));
	}

	[Fact]
	public void CreateUserOfflineRefusesAnEmptyNameThenSucceeds()
	{
		// Clicking checkbox_online makes this creation local, which OnlineTests skips so as to
		// reach the server. Submitting with an empty name shows no prompt and leaves Guest as the
		// only user.
		List<string> shown = Run(openMenu.Concat(new[] { "click PlayersMenuOpen", "click checkbox_online", "click submit", "show" }).ToArray());
		Assert.False(Shows(shown, "createUserMenu/prompt"));
		Assert.True(Shows(shown, "createUserMenu/submit"));
		Assert.Equal(1, ApplicationFactory.DTO.totalUsers);

		// These commands continue the same run. The prompt then reports success, Bob becomes
		// current, and Bob is stored as the second name under PlayerPrefs key n1.
		foreach (string command in new[] { "click username", "type Bob", "click submit" }) Assert.Empty(Host.Command(command));
		shown = Host.Show().ToList();
		Assert.True(Shows(shown, "createUserMenu/prompt/heading", "SUCCESS"));
		Assert.True(Shows(shown, "mainItems/usernameMainMenu", "Bob"));
		Assert.Equal(2, ApplicationFactory.DTO.totalUsers);
		Assert.Equal("Bob", PlayerPrefs.GetString("n1"));
	}

	[Fact]
	public void ChoosingAUserFromTheListShowsTheName()
	{
		// Bob is created and becomes current. previousButton and PlayersMenuOpen then reopen the
		// players list, which shows a cloned row for each user.
		List<string> shown = Run(openMenu.Concat(new[] { "click PlayersMenuOpen", "click checkbox_online", "click username", "type Bob",
			"click submit", "click previousButton", "click PlayersMenuOpen", "show" }).ToArray());
		Assert.True(Shows(shown, "chooseUserMenu/list/scrollingWindow/player(Clone)", "Guest"));
		Assert.True(Shows(shown, "chooseUserMenu/list/scrollingWindow/player(Clone)", "Bob"));
		Assert.True(Shows(shown, "mainItems/usernameMainMenu", "Bob"));

		// The click lands on the first matching row, which the assertions show is Guest at user
		// index 0.
		Assert.Empty(Host.Command("click player(Clone)"));
		Assert.True(Shows(Host.Show().ToList(), "mainItems/usernameMainMenu", "Guest"));
		Assert.Equal(0, ApplicationFactory.DTO.lastUserIndex);
	}

	[Fact]
	public void TableGuideThenPreviousGoesBackToTheRootMenu()
	{
		List<string> shown = Run(openMenu.Concat(new[] { "click TableGuideOpen", "show" }).ToArray());
		Assert.True(Shows(shown, "tableGuideMenu"));
		Assert.False(Shows(shown, "rootMenu"));

		Assert.Empty(Host.Command("click previousButton"));
		shown = Host.Show().ToList();
		Assert.False(Shows(shown, "tableGuideMenu"));
		Assert.True(Shows(shown, "rootMenu/HighScoreMenuOpen"));
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		Run(openMenu.Concat(new[] { "click QuitButtonInterpreter" }).ToArray());
		Assert.True(Engine.quit);
	}
}
