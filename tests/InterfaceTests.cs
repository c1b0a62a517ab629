/*
 * Drives level 1 through the test host's text commands and checks the UI through the lines
 * Host.Show returns, where each shown UI element reads "ui MELVIZOComponentManager/PATH at X,Y"
 * and any text comes quoted at the end. Each test calls Start, which resets and starts the host,
 * and most then wait 20 seconds before the start button appears. Ui, Dmd and Flippers only filter
 * the show lines, so a hidden element gives null or an empty piece rather than an error. Some
 * tests also act directly on the game, through ApplicationFactory.DTO, EventManager and
 * Time.timeScale.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The UI jobs of level 1 (buttons, DMD, countdown, layout, pointer and touch input), run from the
// start through the example's commands.
public class InterfaceTests
{
	/// <summary>
	/// ResetGame runs before every Host.Start; touch is handed to the host, and the touch test
	/// checks that it leads to TouchInput being chosen.
	/// </summary>
	static void Start(bool touch = false)
	{
		TestSupport.ResetGame();
		Host.Start(touch);
	}

	// Runs the commands; each must find what it names.
	static void Run(params string[] commands)
	{
		foreach (string c in commands) Assert.Empty(Host.Command(c));
	}

	// The "show" line of the UI display at PATH under the component manager, or null.
	static string Ui(string path)
	{
		// The trailing " at " keeps the match exact: "DMDMask" matches "…/DMDMask at 400,546" but
		// not "…/DMDMask/titleTextField at …". FirstOrDefault gives null for an element that isn't
		// shown.
		return Host.Show().FirstOrDefault(l => l.StartsWith("ui MELVIZOComponentManager/" + path + " at "));
	}

	static string Dmd()
	{
		// Joins title, score and ball fields with " | ". string.Join turns a missing field into an
		// empty piece, so a check such as "\"TOTAL SCORE\" | " means the title field ends with
		// that quoted text.
		return string.Join(" | ", new[] { "titleTextField", "scoreTextField", "ballTextField" }.Select(f => Ui("DMDMask/" + f)));
	}

	/// <summary>
	/// Joins every flipper line with spaces, so one Contains checks a single flipper's state.
	/// </summary>
	static string Flippers() { return string.Join(" ", Host.Show().Where(l => l.StartsWith("flipper "))); }

	/// <summary>
	/// Twenty seconds for the UI to be ready, then a new game and a launched ball, one second after
	/// each click.
	/// </summary>
	static void NewGameAndLaunch() { Run("wait 20", "click startButton", "wait 1", "click ballLaunchButton", "wait 1"); }

	[Fact]
	public void StartUpHidesTheUiUntilReadyThenShowsTheStartButton()
	{
		Start();
		while (Engine.loadedLevel != 1) Engine.Frame();
		MELVIZOComponentManager manager = (MELVIZOComponentManager)Object.FindObjectOfType(typeof(MELVIZOComponentManager));
		Assert.False(manager.cameraCache.gameObject.active);
		Run("wait 20");
		Assert.True(manager.cameraCache.gameObject.active);
		Assert.Equal("ui MELVIZOComponentManager/startButton at 400,240", Ui("startButton"));
		Assert.Null(Ui("pauseButton"));
		Assert.Null(Ui("ballLaunchButton"));
		Assert.Null(Ui("DMDMask"));
		Assert.Null(Ui("fadePlane"));
		// The first cached font must be the one found under "DMD", and an unknown name gives null.
		Assert.Same(((FontManager)Object.FindObjectOfType(typeof(FontManager))).fontCache[0], FontManager.getFont("DMD"));
		Assert.Null(FontManager.getFont("none"));
	}

	[Fact]
	public void StartButtonStartsAGameWithBallThreeOnTheDmdAndTheLaunchButton()
	{
		Start();
		Run("wait 20", "click startButton", "wait 1");
		Assert.Null(Ui("startButton"));
		Assert.EndsWith("\"BALL 3\"", Ui("DMDMask/ballTextField"));
		Assert.NotNull(Ui("ballLaunchButton"));
		Assert.NotNull(Ui("pauseButton"));
		Run("click ballLaunchButton", "wait 1");
		Assert.Null(Ui("ballLaunchButton"));
		// The launched ball starts at 4.6,0.3,-7 with velocity 0,0,20.
		Assert.Contains("ball activeBall at 4.6,0.3,-7 moving 0,0,20", Host.Show());
	}

	[Fact]
	public void DmdShowsQueuedMessagesInTurnThenTheTotalScoreAndIsDraggedAndPutBack()
	{
		Start();
		NewGameAndLaunch();
		// Both hits queue a message: after 0.5 s the first is up, each later one follows 1.6 s on,
		// then the ten-digit total.
		Run("hit TreasureChestController", "hit PIRATE_BUMPERS", "wait 0.5");
		Assert.Contains("\"TREASURE CHEST BONUS\" | ", Dmd());
		Assert.Contains("\"20000\"", Dmd());
		Run("wait 1.6");
		Assert.Contains("\"PIRATE BUMPER BONUS\" | ", Dmd());
		Assert.Contains("\"1 of 100\"", Dmd());
		Run("wait 1.6");
		Assert.Contains("\"TOTAL SCORE\" | ", Dmd());
		Assert.Contains("\"0000021000\" | ", Dmd());
		Assert.EndsWith("\"BALL 3\"", Dmd());

		Assert.Equal("ui MELVIZOComponentManager/DMDMask at 400,546", Ui("DMDMask"));
		// Dragging by 30 pixels moves the DMD from x 400 to 430 and its text fields with it; a
		// click puts it back at 400.
		Run("drag DMDMask 30 0");
		Assert.Equal("ui MELVIZOComponentManager/DMDMask at 430,546", Ui("DMDMask"));
		Assert.StartsWith("ui MELVIZOComponentManager/DMDMask/titleTextField at 430,", Ui("DMDMask/titleTextField"));
		Run("click DMDMask");
		Assert.Equal("ui MELVIZOComponentManager/DMDMask at 400,546", Ui("DMDMask"));

		// More lines than the queue's twenty slots while it runs, as the table's parts send them.
		EventForGame line = new EventForGame { eventType = Constants.GameEvents.DMD_TWOLINE_TEXT };
		// Twenty-one lines overrun the twenty slots; after 40 s the title must be back to TOTAL
		// SCORE, so the overrun may neither throw nor leave the display stuck.
		for (int i = 0; i < 21; i++)
		{
			line.data_string_1 = "LINE " + i;
			EventManager.dispatchGameEvent(line);
		}
		Run("wait 40");
		Assert.Contains("\"TOTAL SCORE\" | ", Dmd());
	}

	[Fact]
	public void PauseStopsTimeAndClosingTheMenuCountsDownBeforePlayResumes()
	{
		Start();
		NewGameAndLaunch();
		Run("click pauseButton");
		Assert.Equal(0f, Time.timeScale);
		float stopped = Time.time;
		Run("wait 1");
		// Time.time stays put while timeScale is 0, so the host's wait must run on real time,
		// which is also what lets the countdown advance.
		Assert.Equal(stopped, Time.time);
		Assert.Null(Ui("pauseButton"));

		Run("click CloseMenuInterpreter");
		Assert.EndsWith("\"3\"", Ui("CountDownToPlayController/MELVIZOText"));
		Assert.Equal(0f, Time.timeScale);
		Run("wait 1");
		Assert.EndsWith("\"2\"", Ui("CountDownToPlayController/MELVIZOText"));
		Run("wait 1");
		Assert.EndsWith("\"1\"", Ui("CountDownToPlayController/MELVIZOText"));
		// The extra 0.1 s after "1" carries the countdown past its end; only then is timeScale
		// back to 1.
		Run("wait 1.1");
		Assert.Null(Ui("CountDownToPlayController/MELVIZOText"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Time.time > stopped);
		Assert.NotNull(Ui("pauseButton"));
	}

	[Fact]
	public void ScreenChangeLaysTheUiOutAgainAndPausesWithACountdown()
	{
		Start();
		NewGameAndLaunch();
		Assert.Equal("ui MELVIZOComponentManager/pauseButton at 764,564", Ui("pauseButton"));
		Run("resize 600 800", "wait 0.1");
		// From 800x600 to 600x800 the offsets from the right and top edges scale with height:
		// pause 36 to 48 (0.06 of height), DMD top 54 to 72 (0.09), DMD x stays centred (400 to
		// 300).
		Assert.Equal("ui MELVIZOComponentManager/pauseButton at 552,752", Ui("pauseButton"));
		Assert.Equal("ui MELVIZOComponentManager/DMDMask at 300,728", Ui("DMDMask"));
		Assert.EndsWith("\"3\"", Ui("CountDownToPlayController/MELVIZOText"));
		Assert.Equal(0f, Time.timeScale);
		// 3.1 s covers the three-second countdown with a margin.
		Run("wait 3.1");
		Assert.Null(Ui("CountDownToPlayController/MELVIZOText"));
		Assert.Equal(1f, Time.timeScale);
		Run("click pauseButton");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void MenuTextsWrapToTheirWidthAndALongListScrolls()
	{
		Start();
		Run("wait 20", "click startButton", "wait 1", "click pauseButton");
		ApplicationDataDTO dto = ApplicationFactory.DTO;
		for (int i = 1; i <= 9; i++)
		{
			PinballPlayerDTO user = ScriptableObject.CreateInstance<PinballPlayerDTO>();
			user.userName = i == 1 ? "Anne Bonny of the Revenge out of Tortuga" : i == 9 ? "MaryReadOfTheRangerOutOfNassau" : "Player " + i;
			dto.users.Add(user);
		}
		// totalUsers is set by hand to match the list the menu will read.
		dto.totalUsers = dto.users.Count;
		Run("click PlayersMenuOpen");

		// Ten rows of 48 in a window of 400: the long name is broken to fit its 320 (240 pixels at this height).
		MELVIZOText[] rows = Object.FindObjectsOfType(typeof(MELVIZOText)).Cast<MELVIZOText>().Where(t => t.name == "player(Clone)").ToArray();
		Assert.Equal(10, rows.Length);
		MELVIZOText anne = rows.Single(r => r.text.StartsWith("Anne"));
		Assert.Contains("\n", anne.textComponent.text);
		// The wrapped name must fit inside its own width once drawn.
		Assert.True(anne.rendererCache.bounds.size.x <= anne.width);
		Assert.DoesNotContain("\n", rows.Single(r => r.text == "Player 2").textComponent.text);
		// A first word wider than the row stays on its one line.
		Assert.Equal("MaryReadOfTheRangerOutOfNassau", rows.Single(r => r.text.StartsWith("Mary")).textComponent.text);

		float top = anne.transform.position.y;
		Run("drag chooseUserMenu/list 0 100", "wait 6");
		// The wait of 6 s lets the scroll settle; precision 1 compares to one decimal place.
		// Dragging back by 400, more than the 100 moved, ends at the start, so the list stops at
		// its top.
		Assert.Equal(top + 100, anne.transform.position.y, 1);
		Run("drag chooseUserMenu/list 0 -400", "wait 6");
		Assert.Equal(top, anne.transform.position.y, 1);
	}

	[Fact]
	public void TouchesDriveTheUiAndTheFlippers()
	{
		Start(true);
		Run("wait 20");
		Assert.IsType<TouchInput>(InputManager.inputController);
		Run("click startButton", "wait 1");
		Assert.EndsWith("\"BALL 3\"", Ui("DMDMask/ballTextField"));
		Run("click ballLaunchButton", "wait 1");
		Assert.Contains("ball activeBall at 4.6,0.3,-7 moving 0,0,20", Host.Show());
		// A press at x 100 on the 800-wide screen, left of centre, must raise flipperLeftBottom.
		Run("press 100 300");
		Assert.Contains("flipper flipperLeftBottom up", Flippers());
		// After release, the same drag of 30 works by touch as by mouse.
		Run("release", "drag DMDMask 30 0");
		Assert.StartsWith("ui MELVIZOComponentManager/DMDMask at 430,", Ui("DMDMask"));
		Run("click pauseButton");
		Assert.Equal(0f, Time.timeScale);
	}
}
