/*
 * Plays the table through Host commands and checks how the game reacts. It covers start-up, the
 * launch and ball save, flippers, nudges and tilt, lost balls and game over, each scoring feature,
 * missions, multiball, combos, the camera, sound and scenery. A last test checks that reloading
 * the levels leaves no handlers of destroyed objects. The constructor resets the game for each
 * test. Launch starts a game and launches a ball before subscribing to game events, so events
 * holds only what follows the launch. Checks read Host.Show text, the DTO's counters, and scene
 * components found by type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The table's jobs, run from the start through the example's commands.
public class TableTests
{
	/// <summary>
	/// Each entry is the event type, data_string_1 and data_string_2, joined by single spaces.
	/// </summary>
	readonly List<string> events = new List<string>();

	public TableTests()
	{
		TestSupport.ResetGame();
		Host.Start(false);
	}

	/// <summary>
	/// Unlike the menu tests, command results are not checked here.
	/// </summary>
	static void Run(params string[] commands) { foreach (string c in commands) Host.Command(c); }
	static string Shown() { return string.Join("\n", Host.Show()); }
	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	/// <summary>
	/// Several PinBallBall objects can exist, so the first enabled one is taken as the ball in
	/// play. First throws when none is enabled.
	/// </summary>
	static PinBallBall Ball() { return Object.FindObjectsOfType(typeof(PinBallBall)).Cast<PinBallBall>().First(b => b.enabled); }
	static ApplicationDataDTO DTO { get { return ApplicationFactory.DTO; } }

	static bool Playing(string clip)
	{
		// True when any audio source is playing a clip of that name.
		return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Any(a => a.clip != null && a.clip.name == clip && a.isPlaying);
	}

	// Starts a game with the start button, launches a ball and records the game's events from then on.
	void Launch()
	{
		// Waits for the table, starts a game, launches with Return and waits 0.5 so the ball is
		// under way.
		Run("wait 20", "click startButton", "wait 2", "key Return", "wait 0.5");
		// The lambda captures this test's events list, so its Target is the TableTests instance.
		// It is never removed, which the reload test allows for.
		EventManager.gameEvent += e => events.Add(e.eventType + " " + e.data_string_1 + " " + e.data_string_2);
	}

	// The ball lost after the launch save ran out; the score tally and the next ball.
	static void LoseBall() { Run("wait 16", "hit BallOutCollider", "wait 8"); }

	// Mission 1: the mission hole, then the left orbit, the tent orbit and the lighthouse ramp.
	static void Mission1()
	{
		Run("enter MissionModesController", "wait 2", "enter ORBIT_TRIGGER_1", "enter ORBIT_TRIGGER_3",
			"enter TentOrbitTrigger", "enter LightHouseRampController");
	}

	[Fact]
	public void StartUpRunsTheLightChaseTheIntroCameraAndTheMusic()
	{
		Run("wait 20");
		Assert.True(Find<TableLightController>().IsInvoking("BlickNextLight"));
		Assert.True(Playing("SFXBackground"));
		Assert.True(Find<CameraMainController>().animationCache.IsPlaying("move_Animation_2"));
		Assert.Contains("camera at 0,8.5,-17.68 CAM_VIEW_4", Shown());
	}

	[Fact]
	public void LaunchShootsTheBallLightsTheSaveAndWakesThePirate()
	{
		Launch();
		string shown = Shown();
		Assert.Contains("ball activeBall at 4.6,0.3,-7 moving 0,0,20", shown);
		Assert.Contains("light ballSaveLight blinking", shown);
		Assert.Contains("TOTAL SCORE", shown);
		Assert.True(Find<Pirate3Controller>().animationCache.IsPlaying("fright_awake"));
		// The ball is lost while the launch save is still lit. The saved ball launches from the
		// other side, at x -4.6, and the count stays at 3.
		Run("hit BallOutCollider", "wait 2.5");
		Assert.Contains("ball activeBall at -4.6,0.3,-7 moving 0,0,20", Shown());
		Assert.Equal(3, DTO.ballsAvailable);
	}

	[Fact]
	public void FlippersFollowTheKeysAndTheScreenHalves()
	{
		Launch();
		// keydown holds LeftControl: the left flippers rise and the bottom hinge motor turns
		// forward. keyup drops them again. A press at x 700, on the right half of the screen,
		// works the right flippers.
		Run("keydown LeftControl");
		Assert.Contains("flipper flipperLeftTop up", Shown());
		HingeJoint joint = Find<GamePlayManager>().flipperLeftBottom.GetComponent<HingeJoint>();
		Assert.True(joint.useMotor && joint.motor.targetVelocity > 0);
		Run("keyup LeftControl");
		Assert.Contains("flipper flipperLeftBottom down", Shown());
		Run("press 700 300");
		Assert.Contains("flipper flipperRightMiddle up", Shown());
		Run("release");
		Assert.Contains("flipper flipperRightBottom down", Shown());
	}

	[Fact]
	public void NudgesPushTheBallAndATiltPastTheLimitLocksTheControls()
	{
		Launch();
		// The drag nudges the ball, adding 2 to its x velocity. It also moves the camera's parent
		// and shows the first tilt warning.
		Run("drag 400 300 200 0");
		Assert.Contains("moving 2,0,20", Shown());
		Assert.NotEqual(0f, Camera.main.transform.parent.position.x);
		Assert.Contains("\"WARNING 1\"", Shown());
		// Two more nudges by key, two apart, take the tilt to MAXED OUT. After that LeftControl no
		// longer raises the flippers.
		Run("wait 2", "key RightShift", "wait 2", "key Space");
		Assert.Contains("\"MAXED OUT\"", Shown());
		Run("keydown LeftControl");
		Assert.Contains("flipper flipperLeftBottom down", Shown());
	}

	[Fact]
	public void LostBallsTallyTheScoreThenTheGameIsOver()
	{
		Launch();
		LoseBall();
		Assert.Contains(events, e => e.StartsWith("SCORE_TALLY_STARTED"));
		Assert.Contains("\"BALL 2\"", Shown());
		Run("key Return");
		LoseBall();
		// Only the third ball scores, through the chest's 20000. At game over that becomes user
		// 0's first stored score.
		Run("key Return", "hit TreasureChestController");
		LoseBall();
		Assert.Equal(0, DTO.ballsAvailable);
		Assert.Contains(events, e => e.StartsWith("GAME_OVER"));
		Assert.Contains("miniMenuGameOverPlayer", Shown());
		Assert.Equal(20000, DTO.users[0].scores[0]);
	}

	[Fact]
	public void TreasureChestScoresTimesTheMultiplier()
	{
		Launch();
		// With the multiplier untouched, the chest shows its bonus and scores 20000.
		Run("hit TreasureChestController");
		Assert.Contains("\"TREASURE CHEST BONUS\"", Shown());
		Assert.Contains("\"20000\"", Shown());
		Assert.Equal(20000, DTO.scoreCurrent);
		Assert.True(Find<TreasureChestController>().GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void PirateBumpersScoreAndThePiratesGoOnGuardAfterFourHits()
	{
		Launch();
		// The bumper bounces the ball, so the launch velocity no longer shows.
		Run("hit PIRATE_BUMPERS");
		Assert.Contains("\"PIRATE BUMPER BONUS\"", Shown());
		Assert.Contains("\"1 of 100\"", Shown());
		Assert.DoesNotContain("moving 0,0,20", Shown());
		for (int i = 0; i < 4; i++)
		{
			Ball().rigidbody.velocity = new Vector3(0, 0, 15);
			Run("hit PIRATE_BUMPERS");
		}
		// Five hits: the first four score 1000 each and go to phase 2, and the fifth scores phase
		// 2's 5000, giving 9000. Pirate 1 then attacks.
		Assert.Equal(4 * 1000 + 5000, DTO.scoreCurrent);
		Assert.True(Find<Pirate1Controller>().animationCache.IsPlaying("sword_attack_1_v1"));
		Ball().rigidbody.velocity = new Vector3(0, 0, 15);
		Run("wait 21", "hit PIRATE_BUMPERS");
		// After a wait of 21 the next hit scores 1000 again, so 9000 + 1000 = 10000.
		Assert.Equal(10000, DTO.scoreCurrent);
	}

	[Fact]
	public void TargetsRailsAndRampsReportTheirEvents()
	{
		Launch();
		Run("hit ELECTRIC_BUMPER_1");
		Assert.DoesNotContain("moving 0,0,20", Shown());
		// On the habitrail the steel-sliding sound plays. Leaving it for the tent orbit switches
		// to the rolling sound and shows the ball stopped.
		Run("hit TAVERN_DROPTARGET_1", "hit TAVERN_DROPTARGET_2", "hit TavernDoorCollider", "enter LightHouseRampController", "hit HabiTrailController");
		Assert.True(Playing("ballSteelSliding"));
		Run("leave HabiTrailController", "enter TentOrbitTrigger");
		Assert.True(Playing("ballRolling"));
		Assert.Contains("moving 0,0,0", Shown());
		foreach (string e in new[] { "ELECTRIC_BUMPER_1", "TAVERN_DROPTARGET_1", "TAVERN_DROPTARGET_2", "TAVERN_DOOR", "LIGHTHOUSE_TRIGGER", "HABITRAIL_COLLISION", "TENT_ORBIT" })
			Assert.Contains(events, r => r.StartsWith(e + " "));
	}

	[Fact]
	public void MultiplierRampDoublesUpAndResetsOnTheNextBall()
	{
		Launch();
		Run("enter MultiplierRampController");
		Assert.Contains("\"Multiplier\"", Shown());
		Assert.Contains("\"x2\"", Shown());
		// Each entry doubles the multiplier, 1 → 2 → 4 → 8. The fourth entry leaves it at 8, the
		// maxed point that IntroTests sees reported.
		Run("enter MultiplierRampController", "enter MultiplierRampController", "enter MultiplierRampController");
		Assert.Equal(8, DTO.multiplierCurrent);
		LoseBall();
		Assert.Equal(1, DTO.multiplierCurrent);
	}

	[Fact]
	public void OrbitsAreTakenLeftAndRight()
	{
		Launch();
		// Orbits count by trigger order: 1 then 3 is left, and 2 then 1 is right. Then 4 followed
		// by 3 adds no second left orbit.
		Run("enter ORBIT_TRIGGER_1", "enter ORBIT_TRIGGER_3");
		Assert.Single(events, e => e.StartsWith("ORBIT_LEFT"));
		Run("enter ORBIT_TRIGGER_2", "enter ORBIT_TRIGGER_1");
		Assert.Single(events, e => e.StartsWith("ORBIT_RIGHT"));
		Run("enter ORBIT_TRIGGER_4", "enter ORBIT_TRIGGER_3");
		Assert.Single(events, e => e.StartsWith("ORBIT_LEFT"));
	}

	[Fact]
	public void FourLanesGiveABallSave()
	{
		Launch();
		Run("wait 16");
		Assert.DoesNotContain("ballSaveLight", Shown());
		// After a wait of 16 the launch save is out. The four lane triggers light it again, and
		// the next lost ball comes back, counted once in ballSaveCount.
		Run("enter LANE_TRIGGER_1", "enter LANE_TRIGGER_2", "enter LANE_TRIGGER_3", "enter LANE_TRIGGER_4");
		Assert.Contains("light ballSaveLight blinking", Shown());
		Run("hit BallOutCollider", "wait 2.5");
		Assert.Contains("ball activeBall", Shown());
		Assert.Equal(3, DTO.ballsAvailable);
		Assert.Equal(1, DTO.ballSaveCount);
	}

	[Fact]
	public void AFinishedMissionLightsTheExtraBall()
	{
		Launch();
		// Before any mission is done, the extra-ball target adds nothing. After mission 1 lights
		// it, a hit gives a fourth ball.
		Run("hit ExtraBallController");
		Assert.Equal(3, DTO.ballsAvailable);
		Mission1();
		Assert.Contains("light ExtraBallController blinking", Shown());
		Run("hit ExtraBallController");
		Assert.Equal(4, DTO.ballsAvailable);
		Assert.Equal(1, DTO.extraBallCount);
	}

	[Fact]
	public void MissionsScoreTheirPartsAndTimeOut()
	{
		Launch();
		Mission1();
		// Mission 1 leaves a score of 5500000, of which 5000000 is the mission bonus.
		Assert.Equal(500000 + 5000000, DTO.scoreCurrent);
		foreach (string text in new[] { "PHASE 1 BONUS 100000", "PHASE 2 BONUS 100000", "BONUS 5000000", "EXTRABALL IS LIT" })
			Assert.Contains("DMD_TWOLINE_TEXT " + text, events);
		Assert.Contains("\"PHASE 1 BONUS\"", Shown());
		// Entering the hole again starts another mission. With no shots for 61 it times out and
		// mission light 1 stays lit.
		Run("enter MissionModesController", "wait 61");
		Assert.Contains(events, e => e.StartsWith("MISSION_TIMEOUT"));
		Assert.Contains("light missionLight1 lit", Shown());
	}

	[Fact]
	public void WishingWellGivesLuckyShotJackpotsLocksAndMultiBall()
	{
		Launch();
		// The first well hit shows LUCKY SHOT. Five more, 2.5 apart, bring the mini jackpot and
		// the third ball lock. After 8 more, three balls are on the table.
		Run("hit WishingWellController");
		Assert.Contains("\"LUCKY SHOT\"", Shown());
		for (int i = 0; i < 5; i++) Run("wait 2.5", "hit WishingWellController");
		Assert.Contains("DMD_TWOLINE_TEXT MINI JACKPOT 200000", events);
		Assert.Contains(events, e => e.StartsWith("DMD_BALL_LOCK_3"));
		Run("wait 8");
		Assert.Equal(3, Host.Show().Count(l => l.StartsWith("ball ")));
		Run("hit TreasureChestController", "wait 1");
		Assert.True(Playing("sfxJackpot"));
		Run("wait 3");
		// The jackpot's delayed sound has ended and freed its channel.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSourceExtended)).Cast<AudioSourceExtended>(), a => a.IsPlaying && !a.mustLoop);
		Run("wait 56");
		Assert.Contains(events, e => e.StartsWith("MULTI_BALL_ENDED"));
	}

	[Fact]
	public void ATiltAsMultiBallBeginsEndsIt()
	{
		Launch();
		Run("hit WishingWellController");
		for (int i = 0; i < 5; i++) Run("wait 2.5", "hit WishingWellController");
		// Three tilt keys in a row, just as multiball begins, end it and remove the jackpot light.
		Run("key RightShift", "key LeftShift", "key Space", "wait 3");
		Assert.Contains(events, e => e.StartsWith("MULTI_BALL_ENDED"));
		Assert.DoesNotContain("light jackpotLight", Shown());
	}

	[Fact]
	public void GoingBackToTheIntroAndTheTableAgainLeavesNothingListeningForTheOldTable()
	{
		Launch();
		// Loads the intro level, runs frames until the table is loaded again, then waits out its
		// intro.
		ApplicationFactory.LoadLevel(0);
		Run("wait 1");
		while (Engine.loadedLevel != 1) Engine.Frame();
		Run("wait 20");
		// Reads EventManager's private static gameEvent delegate by reflection to list every
		// handler still subscribed.
		System.Delegate handlers = (System.Delegate)typeof(EventManager).GetField("gameEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		foreach (System.Delegate handler in handlers.GetInvocationList())
		{
			// A DMDEventListener's own target is checked in its place. Unity's bool test on an
			// Object is false once it is destroyed. Only this test's own lambda is let through
			// unchecked.
			Object listener = handler.Target is DMDEventListener proxy ? (Object)proxy.target : handler.Target as Object;
			Assert.True(listener || handler.Target is TableTests, handler.Method.DeclaringType + " of a destroyed object");
		}
	}

	[Fact]
	public void CombosScoreInOrderUpToComboKing()
	{
		Launch();
		// In this order of shots, combos score 10000, 20000, 30000 and 80000, and the last also
		// brings COMBO_KING.
		Run("enter ORBIT_TRIGGER_2", "enter ORBIT_TRIGGER_1");
		Assert.Contains("\"COMBO\"", Shown());
		Assert.Contains("\"10000\"", Shown());
		Run("hit TreasureChestController", "enter MultiplierRampController", "enter LightHouseRampController");
		foreach (string score in new[] { "20000", "30000", "80000" }) Assert.Contains("DMD_TWOLINE_TEXT COMBO " + score, events);
		Assert.Contains(events, e => e.StartsWith("COMBO_KING"));
	}

	[Fact]
	public void CameraFollowsTheLaunchedBall()
	{
		Launch();
		// Between the start and stop triggers the camera follows the ball right of centre. After
		// stop it returns to view 4.
		Run("enter CamTrackTriggerStart", "wait 2");
		Assert.True(Camera.main.transform.position.x > 0.5f);
		Run("enter CamTrackTriggerStop", "wait 1");
		Assert.Contains("camera at 0,8.5,-17.68 CAM_VIEW_4", Shown());
	}

	[Fact]
	public void MusicComesBackAfterAMissionJingle()
	{
		Launch();
		// The mission jingle stops the music, and the music is playing again 4 later.
		Run("enter MissionModesController");
		Assert.True(Playing("SFXMissionStart"));
		Run("wait 4");
		Assert.True(Playing("SFXBackground"));
	}

	[Fact]
	public void SceneryMovesAsItsScriptsSay()
	{
		Launch();
		Assert.Equal(Quaternion.Euler(-6, 0, 0), Find<Table>().transform.rotation);
		Assert.NotEqual(Quaternion.identity, Find<MacawController>().transform.rotation);
		Assert.Equal(28f, Find<Spinner>().rigidbody.maxAngularVelocity);
		Assert.Null(Find<UVShift>());
		Assert.True(Find<Pirate1Controller>().animationCache.isPlaying);
		Assert.True(Find<BallManager>().launcher1.GetComponent<ParticleSystem>().isPlaying);
		Transform head = Find<CatController>().head;
		// The cat's head must face the ball to within about 2.6 degrees, since the cosine of that
		// angle is 0.999.
		Assert.True(Vector3.Dot(head.forward, (Ball().transform.position - head.position).normalized) > 0.999f);
	}
}
