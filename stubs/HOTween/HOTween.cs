// Working replacement for the HOTween tween library: only the calls the game makes.
// The registry of running tweens and the component that advances them every frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum UpdateType { Update, TimeScaleIndependentUpdate }
	public enum LoopType { Restart, Yoyo }
	public enum TweenType { To, From }
	public enum EaseType { Linear, EaseOutQuad, EaseOutCubic, EaseInBack, EaseOutBack, EaseInOutBack, EaseOutElastic }

	public static class HOTween
	{
		public static UpdateType defUpdateType = UpdateType.Update;
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		internal static bool overwrite;
		static GameObject driver;

		// The first argument (keep the instance across levels) is always honoured; the second (show
		// the tween count in the object's name) is ignored; the third lets a tween that starts take
		// its properties away from older tweens still animating them on the same target.
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			Ensure();
			overwrite = allowOverwriteManager;
		}

		public static Tweener To(object target, float duration, TweenParms parms) { return Add(new Tweener(target, duration, parms, false)); }
		public static Tweener From(object target, float duration, TweenParms parms) { return Add(new Tweener(target, duration, parms, true)); }

		public static void Kill()
		{
			foreach (Tweener t in tweens) t.killed = true;
			tweens.Clear();
		}

		public static void Kill(object target)
		{
			foreach (Tweener t in tweens) if (ReferenceEquals(t.target, target)) t.killed = true;
			tweens.RemoveAll(t => t.killed);
		}

		static Tweener Add(Tweener t)
		{
			Ensure();
			tweens.Add(t);
			t.Begin();
			return t;
		}

		// A driver object that was made before and has been destroyed (the engine was reset) takes
		// its tweens and settings with it.
		static void Ensure()
		{
			if (driver) return;
			if (!ReferenceEquals(driver, null))
			{
				Kill();
				overwrite = false;
				defUpdateType = UpdateType.Update;
			}
			driver = new GameObject("HOTween");
			Object.DontDestroyOnLoad(driver);
			driver.AddComponent<TweenDriver>();
		}

		internal static void Step(float gameDelta, float realDelta)
		{
			foreach (Tweener t in tweens.ToArray())
				if (!t.killed) t.Advance(t.updateType == UpdateType.Update ? gameDelta : realDelta);
			tweens.RemoveAll(t => t.killed);
		}
	}

	// Update tweens move with Time.deltaTime; TimeScaleIndependentUpdate ones with the change of
	// Time.realtimeSinceStartup.
	internal sealed class TweenDriver : MonoBehaviour
	{
		float lastReal;

		void Awake() { lastReal = Time.realtimeSinceStartup; }

		void Update()
		{
			float now = Time.realtimeSinceStartup;
			float real = Mathf.Max(0f, now - lastReal);
			lastReal = now;
			HOTween.Step(Time.deltaTime, real);
		}
	}
}
