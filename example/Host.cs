// The start: plays the Unity player's part. It registers the builders of level 0 (intro) and
// level 1 (table), loads level 0 and runs frames, taking one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from text commands, standing in for a player's mouse, touch, keyboard and
/// physics. Main loads level 0 through Start, then passes each input line to Command until
/// Engine.quit is set or input ends. Command turns each line into input changes and one or more
/// Engine frames, so scripts see every change during a frame. Press, Move and Release share pointer
/// and held, so a drag or click is a press, any moves, then a release. Contact builds collision
/// data by hand and sends it to both objects. Show lists the displays, lights, balls, flippers and
/// camera.
/// </summary>
public static class Host
{
	/// <summary>
	/// A drag is split into this many equal moves, one frame each; "drag 400 300 60 -30" moves the
	/// pointer by 10,-5 per frame.
	/// </summary>
	const int dragFrames = 6;
	const float dragHold = 0.35f;   // held still first, past GestureInterpreter.clickGestureTimeMax, so that the moves are a drag
	/// <summary>
	/// The pointer's position in pixels; it persists between commands, so Move adds to it and
	/// Finger reports it.
	/// </summary>
	static Vector3 pointer;
	/// <summary>
	/// Set by Press and cleared by Release, so a release with nothing pressed sends nothing.
	/// </summary>
	static bool held;

	public static void Main(string[] args)
	{
		Start(args.Contains("--touch"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			foreach (string shown in Command(line)) Console.WriteLine(shown);
	}

	public static void Start(bool touch)
	{
		Engine.Reset();
		Input.touchSupported = touch;
		Engine.RegisterLevel(0, Levels.Intro);
		Engine.RegisterLevel(1, Levels.Table);
		Engine.LoadLevel(0);
	}

	// Runs one command; gives what it shows (for "show"), or a line saying why it can't be run.
	public static IEnumerable<string> Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return new string[0];
		// Whatever follows the command word, untrimmed inside, for commands that take free text.
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "wait": Engine.Run(Number(w[1])); break;
			// The key goes down and comes up in separate frames, so each change of state gets a
			// frame of its own.
			case "key": Key(w[1], true); Engine.Frame(); Key(w[1], false); Engine.Frame(); break;
			case "keydown": Key(w[1], true); Engine.Frame(); break;
			case "keyup": Key(w[1], false); Engine.Frame(); break;
			case "click":
				// "click X Y" has exactly three words and takes the pixel form; any other form
				// treats w[1] as a display path.
				if (!Press(w, w.Length)) return Missing(rest);
				Release();
				break;
			case "press": if (!Press(w, w.Length)) return Missing(rest); break;
			case "release": Release(); break;
			case "drag":
				// The last two words are the offset, so "drag X Y DX DY" presses at a pixel and
				// "drag PATH DX DY" presses on a display.
				if (!Press(w, w.Length - 2)) return Missing(w[1]);
				Engine.Run(dragHold);
				Vector3 step = new Vector3(Number(w[w.Length - 2]), Number(w[w.Length - 1]), 0) / dragFrames;
				for (int i = 0; i < dragFrames; i++) Move(step);
				Release();
				break;
			case "type":
				// A literal \b in the command becomes a backspace character; frames run until
				// typing finishes, then one more.
				Input.Type(rest.Replace("\\b", "\b"));
				while (Input.Typing) Engine.Frame();
				Engine.Frame();
				break;
			case "hit": case "enter": case "leave":
				return Contact(w[0], w[1], w.Length > 2 ? w[2] : null);
			case "page":
				GameObject receiver = Find(w[1]);
				if (receiver == null) return Missing(w[1]);
				// Words after the method name are joined into one string argument; with none, null
				// is sent.
				receiver.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				Engine.Frame();
				break;
			case "resize":
				Screen.width = (int)Number(w[1]);
				Screen.height = (int)Number(w[2]);
				Engine.Frame();
				break;
			case "show": return Show();
			default: return new[] { "unknown command " + w[0] };
		}
		return new string[0];
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on every machine; a missing or malformed
	/// argument throws.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string[] Missing(string what) { return new[] { "nothing named " + what }; }
	/// <summary>
	/// Names must match KeyCode members exactly, as in "key LeftControl".
	/// </summary>
	static void Key(string name, bool down) { Input.SetKey(Enum.Parse<KeyCode>(name), down); }

	// The pointer goes to pixel X Y, or to the centre of the active UI display whose path ends with PATH;
	// the first mouse button and touch 0 go down for a frame.
	static bool Press(string[] w, int end)
	{
		if (end == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) pointer = new Vector3(x, Number(w[2]), 0);
		else
		{
			// Both sides are prefixed with "/", so "pauseButton" matches "a/pauseButton" but not
			// "a/bigpauseButton".
			MELVIZODisplay target = Displays().FirstOrDefault(d => ("/" + Path(d.transform)).EndsWith("/" + w[1]));
			if (target == null) return false;
			pointer = Centre(target);
		}
		Input.mousePosition = pointer;
		Input.SetMouseButton(0, true);
		// The touch begins for exactly one frame, then stays Stationary until it moves or ends.
		Input.SetTouches(Finger(TouchPhase.Began, Vector3.zero));
		held = true;
		Engine.Frame();
		Input.SetTouches(Finger(TouchPhase.Stationary, Vector3.zero));
		return true;
	}

	static void Move(Vector3 step)
	{
		pointer += step;
		Input.mousePosition = pointer;
		Input.SetTouches(Finger(TouchPhase.Moved, step));
		Engine.Frame();
		Input.SetTouches(Finger(TouchPhase.Stationary, Vector3.zero));
	}

	static void Release()
	{
		// Nothing was pressed, so there is nothing to release.
		if (!held) return;
		held = false;
		Input.SetMouseButton(0, false);
		Input.SetTouches(Finger(TouchPhase.Ended, Vector3.zero));
		Engine.Frame();
		// After the Ended frame the touches are cleared, and a further frame lets scripts see no
		// finger down.
		Input.SetTouches();
		Engine.Frame();
	}

	static Touch Finger(TouchPhase phase, Vector3 delta)
	{
		return new Touch { fingerId = 0, position = pointer, deltaPosition = delta, tapCount = 1, phase = phase };
	}

	// The physics engine's part: the ball in play (or the ball named) meets the object named.
	static IEnumerable<string> Contact(string kind, string name, string ballName)
	{
		GameObject target = Find(name);
		// A named ball matches by name or tag among all balls, disabled ones included; otherwise
		// the first enabled ball, else any ball.
		PinBallBall ball = ballName != null
			? Balls(true).FirstOrDefault(b => b.name == ballName || b.gameObject.tag == ballName)
			: Balls(false).FirstOrDefault() ?? Balls(true).FirstOrDefault();
		if (target == null) return Missing(name);
		if (ball == null) return Missing(ballName ?? "ball");
		Vector3 velocity = ball.rigidbody.velocity;
		// The normal points from the ball to the target, and both sides share one contact at the
		// ball's position.
		Vector3 normal = (target.transform.position - ball.transform.position).normalized;
		ContactPoint[] at = { new ContactPoint { point = ball.transform.position, normal = normal } };
		Collision onTarget = new Collision { gameObject = ball.gameObject, contacts = at, relativeVelocity = velocity };
		// Each side is given the other object and a relative velocity of the opposite sign.
		Collision onBall = new Collision { gameObject = target, contacts = at, relativeVelocity = -velocity };
		Collider ballCollider = ball.collider, targetCollider = target.GetComponent<Collider>();
		if (kind == "hit")
		{
			Engine.Contact(target, "OnCollisionEnter", onTarget);
			Engine.Contact(ball.gameObject, "OnCollisionEnter", onBall);
		}
		else if (kind == "enter")
		{
			Engine.Contact(target, "OnTriggerEnter", ballCollider);
			Engine.Contact(ball.gameObject, "OnTriggerEnter", targetCollider);
		}
		else
		{
			// Leaving sends both exit messages only to the target.
			Engine.Contact(target, "OnCollisionExit", onTarget);
			Engine.Contact(target, "OnTriggerExit", ballCollider);
		}
		Engine.Frame();
		return new string[0];
	}

	static IEnumerable<PinBallBall> Balls(bool all)
	{
		return Object.FindObjectsOfType(typeof(PinBallBall)).Cast<PinBallBall>().Where(b => all || b.enabled);
	}

	static GameObject Find(string name)
	{
		// Names are not unique (several lamps are "light1"), so this takes whichever object comes
		// first in the search.
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
	}

	static IEnumerable<MELVIZODisplay> Displays() { return Object.FindObjectsOfType(typeof(MELVIZODisplay)).Cast<MELVIZODisplay>(); }

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	static Vector3 Centre(MELVIZODisplay d) { return d.componentManager.cameraCache.GUICamera.WorldToScreenPoint(d.transform.position); }

	/// <summary>
	/// Rounds to two places; adding 0 turns a negative zero into 0, so -0.004 prints "0" and 1.236
	/// prints "1.24".
	/// </summary>
	static string F(float v) { return (Math.Round(v, 2) + 0).ToString(CultureInfo.InvariantCulture); }
	static string F(Vector3 v) { return F(v.x) + "," + F(v.y) + "," + F(v.z); }

	// What a screen would show, one line each.
	public static IEnumerable<string> Show()
	{
		foreach (MELVIZODisplay d in Displays())
		{
			Vector3 c = Centre(d);
			string text = d is MELVIZOText t && t.textComponent != null ? " \"" + t.textComponent.text.Replace('\n', ' ') + "\"" : "";
			yield return "ui " + Path(d.transform) + " at " + Math.Round(c.x) + "," + Math.Round(c.y) + text;
		}
		foreach (MaterialHighlightController m in Object.FindObjectsOfType(typeof(MaterialHighlightController)).Cast<MaterialHighlightController>())
			if (m.isBlinkHighLighted || m.isHighLighted) yield return "light " + m.name + (m.isBlinkHighLighted ? " blinking" : " lit");
		foreach (PinBallBall b in Balls(false))
			yield return "ball " + b.name + " at " + F(b.transform.position) + " moving " + F(b.rigidbody.velocity);
		// currentActive is a non-public instance field, so it is read through reflection.
		FieldInfo up = typeof(FlipperCapsule).GetField("currentActive", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (FlipperCapsule f in Object.FindObjectsOfType(typeof(FlipperCapsule)).Cast<FlipperCapsule>())
			yield return "flipper " + f.name + ((bool)up.GetValue(f) ? " up" : " down");
		if (Camera.main != null)
			yield return "camera at " + F(Camera.main.transform.position) + " " + (ApplicationFactory.DTO == null ? "" : ApplicationFactory.DTO.cameraViewDescriptionCurrent);
	}
}
