/*
 * Checks single components on bare GameObjects, without playing the table. It covers the gesture
 * interpreter's click, drag and swipe rules, ten-digit score padding, the pirate bumpers' state
 * machine, the DMD queue, the text input filter and hex colour parsing. The constructor resets the
 * game before each test. Press sends its phases straight to a new target's gesture interpreter,
 * with Engine.Run passing time between the press and the move.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using GType = Gesture.GestureType;

public class RulesTests
{
	public RulesTests() { TestSupport.ResetGame(); }

	// Fed as MouseKeyboardInput feeds an input target: Began, time passes while the button is held
	// (Moved if the pointer moved, else Stationary), then Ended where the pointer last moved to.
	static GType Press(float dx, float dy, float seconds, bool release = true)
	{
		MELVIZOInputInterpreterBase target = new GameObject("target").AddComponent<MELVIZOInputInterpreterBase>();
		target.create();
		// Every press starts at (400, 300) and ends offset by (dx, dy), so Press(100, 40, ...)
		// ends at (500, 340).
		Vector2 start = new Vector2(400, 300), end = start + new Vector2(dx, dy);
		target.gestureInterpreter.Interpret(new InputVO { phase = TouchPhase.Began, position = start });
		Engine.Run(seconds);
		bool moved = dx != 0 || dy != 0;
		target.gestureInterpreter.Interpret(new InputVO { phase = moved ? TouchPhase.Moved : TouchPhase.Stationary, position = end });
		if (release) target.gestureInterpreter.Interpret(new InputVO { phase = TouchPhase.Ended, position = end });
		// Read after the last phase sent. With release false this is the held state, such as
		// STATIONARY or DRAG; with release true it is the finished gesture.
		return target.gesture.type;
	}

	[Fact]
	public void GestureInterpreterTellsClicksDragsSwipesAndOverlongPresses()
	{
		Assert.Equal(GType.CLICK, Press(0, 0, 0.1f));
		Assert.Equal(GType.CLICK, Press(15, 15, 0.1f));      // 450 px² moved is within minMovementForClick
		Assert.Equal(GType.STATIONARY, Press(0, 0, 0.1f, release: false));
		Assert.Equal(GType.NONE, Press(0, 0, 0.5f));         // held past clickGestureTimeMax
		Assert.Equal(GType.NONE, Press(15, 15, 0.5f));
		Assert.Equal(GType.DRAG, Press(100, 0, 0.5f, release: false));
		Assert.Equal(GType.NONE, Press(100, 0, 0.1f, release: false));   // moving within the click time is not yet a drag
		// Each swipe takes the direction of its larger component: (100, 40) is right and (40, 100)
		// is up, both done within 0.2.
		Assert.Equal(GType.SWIPE_RIGHT, Press(100, 40, 0.2f));
		Assert.Equal(GType.SWIPE_LEFT, Press(-100, -40, 0.2f));
		Assert.Equal(GType.SWIPE_UP, Press(40, 100, 0.2f));
		Assert.Equal(GType.SWIPE_DOWN, Press(-40, -100, 0.2f));
		Assert.Equal(GType.NONE, Press(100, 0, 1f));         // past swipeGestureTimeMax
	}

	[Fact]
	public void PadZeroIntToStringPadsToTenDigits()
	{
		ApplicationDataDTO dto = new GameObject("dto").AddComponent<ApplicationDataDTO>();
		Assert.Equal("0000000000", dto.PadZeroIntToString(0));
		// D10 is the reference, so 9 is 0000000009 and 10 is 0000000010. After 1000000000, p * 10
		// wraps in unchecked arithmetic to 1410065408, which ends the loop.
		for (int p = 10; p <= 1000000000; p *= 10)   // both sides of every change in length
		{
			Assert.Equal((p - 1).ToString("D10"), dto.PadZeroIntToString(p - 1));
			Assert.Equal(p.ToString("D10"), dto.PadZeroIntToString(p));
		}
		// int.MaxValue already has ten digits, so nothing is added.
		Assert.Equal("2147483647", dto.PadZeroIntToString(int.MaxValue));
	}

	/// <summary>
	/// The Animation component is added first, so it is already on the object when the controller
	/// is added.
	/// </summary>
	static T Pirate<T>() where T : Component
	{
		GameObject pirate = new GameObject("pirate");
		pirate.AddComponent<Animation>();
		return pirate.AddComponent<T>();
	}

	[Fact]
	public void StateMachinePopsToThePreviousStateAndReusesStateInstances()
	{
		ScriptableObject.CreateInstance<AudioManager>();
		PirateBumpersController bumpers = new GameObject("bumpers").AddComponent<PirateBumpersController>();
		bumpers.pirate1 = Pirate<Pirate1Controller>();
		bumpers.pirate2 = Pirate<Pirate2Controller>();
		EventForGame ballReady = new EventForGame { eventType = Constants.GameEvents.BALL_READY };

		// Building the machine with phase 1 sets the scoring value to 1000. changeState to phase 2
		// raises it to 5000 and enables the bumpers.
		SKStateMachine<PirateBumpersController> machine = new SKStateMachine<PirateBumpersController>(bumpers, new PirateBumperPhase1());
		Assert.Equal(1000, bumpers.currentScoringValue);
		PirateBumperPhase2 phase2 = machine.changeState<PirateBumperPhase2>();
		Assert.Equal(5000, bumpers.currentScoringValue);
		Assert.True(bumpers.enabled);

		// Set so that re-entering phase 1 is seen to reset the count to 0.
		bumpers.hitCount = 7;
		machine.OnGameEvent(ballReady);                       // phase 2 pops itself
		Assert.False(bumpers.enabled);                        // phase 2 ended
		Assert.Equal(1000, bumpers.currentScoringValue);      // phase 1 began again
		Assert.Equal(0, bumpers.hitCount);

		machine.popState();                                   // the previous state is now phase 2
		Assert.Equal(5000, bumpers.currentScoringValue);
		machine.OnGameEvent(ballReady);
		// After phase 2 pops itself again, changeState returns the same instance made earlier, not
		// a new one.
		Assert.Same(phase2, machine.changeState<PirateBumperPhase2>());
	}

	/// <summary>
	/// Writes each call the DMD manager makes into the shared log: its name when animated, and
	/// "hide" or "purge" with its name when deactivated.
	/// </summary>
	class RecordedItem : IDMDItem
	{
		public string name;
		public List<string> log;
		public void Animate() { log.Add(name); }
		public void Deactivate(bool mustPurgeLocalListsAswell) { log.Add((mustPurgeLocalListsAswell ? "purge " : "hide ") + name); }
		public void OnComplete() { }
		public void SendToManager() { }
	}

	[Fact]
	public void DMDManagerPlaysQueuedItemsInOrderThenTheDefault()
	{
		DMDManager dmd = new GameObject("dmd").AddComponent<DMDManager>();
		List<string> log = new List<string>();
		RecordedItem a = new RecordedItem { name = "A", log = log }, b = new RecordedItem { name = "B", log = log };
		dmd.defaultDMDItem = new RecordedItem { name = "default", log = log };

		dmd.AnimateInQueue(a);
		dmd.AnimateInQueue(b);                                // waits while A plays
		Assert.Equal(new[] { "A" }, log);
		dmd.ItemAnimationComplete();
		Assert.Equal(new[] { "A", "hide A", "B" }, log);
		dmd.ItemAnimationComplete();
		// Once the queue is empty, every played item is purged in play order. The default item
		// then animates and becomes current.
		Assert.Equal(new[] { "A", "hide A", "B", "purge A", "purge B", "default" }, log);
		Assert.Same(dmd.defaultDMDItem, dmd.currentDMDItem);

		log.Clear();
		dmd.AnimateInQueue(b);                                // an empty queue starts at once
		// The default is hidden, not purged, before B plays.
		Assert.Equal(new[] { "hide default", "B" }, log);
	}

	[Fact]
	public void TextInputKeepsOnlyLettersAndDigitsAndBackspaceRemovesOne()
	{
		MELVIZOTextInput input = new GameObject("name").AddComponent<MELVIZOTextInput>();
		// The hyphen, space, é and ! are dropped, so é is refused along with the symbols.
		foreach (string typed in new[] { "a", "Z", "5", "-", " ", "é", "!", "0" }) input.validateAddingChar(typed);
		Assert.Equal("aZ50", input.text);
		input.validateAddingChar("\b");
		Assert.Equal("aZ5", input.text);
		input.validateAddingChar("\b\b\b");                   // only the first character counts
		Assert.Equal("aZ", input.text);
		// Backspace on empty text leaves it empty.
		input.text = string.Empty;
		input.validateAddingChar("\b");
		Assert.Equal(string.Empty, input.text);
		// Applies the same filter to a whole string at once.
		Assert.Equal("ab9", input.validateRestrictingString("a-b 9!"));
	}

	static void AssertColor(float r, float g, float b, float a, Color c)
	{
		// Compared within 1e-4, since values like 128/255 are not exact in float.
		Assert.Equal(new[] { r, g, b, a }, new[] { c.r, c.g, c.b, c.a }, (x, y) => System.Math.Abs(x - y) < 1e-4f);
	}

	[Fact]
	public void HexStringsBecomeColours()
	{
		// Six digits are RRGGBB with alpha 1, so FF8000 gives (1, 128/255, 0, 1). Case does not
		// matter, as 12abEF shows.
		AssertColor(1, 128 / 255f, 0, 1, UnitConverters.HexStringToUnityColorObject("FF8000"));
		AssertColor(0x12 / 255f, 0xAB / 255f, 0xEF / 255f, 1, UnitConverters.HexStringToUnityColorObject("12abEF"));
		AssertColor(0x12 / 255f, 0x34 / 255f, 0x56 / 255f, 0x80 / 255f, UnitConverters.HexStringToUnityColorObject("80123456"));   // AARRGGBB
		AssertColor(0, 0, 0, 0, UnitConverters.HexStringToUnityColorObject("FFF"));                 // other lengths
	}
}
