// Working replacement for the HOTween tween library: only the calls the game makes.
// TweenParms collects the settings of a tween; Tweener plays them on its target; Easing holds
// the ease curves (Penner's equations on a 0..1 time).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal const float defOvershoot = 1.70158f;

		internal readonly List<PropSpec> props = new List<PropSpec>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float overshoot = defOvershoot, delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Action onComplete;
		internal bool autoKill = true;
		internal UpdateType? updateType;

		public TweenParms Prop(string name, object endValue) { return Prop(name, endValue, false); }
		public TweenParms Prop(string name, object endValue, bool isRelative)
		{
			props.Add(new PropSpec { name = name, end = endValue, relative = isRelative, plugin = endValue as PlugSetFloat });
			return this;
		}
		public TweenParms Prop(string name, PlugSetFloat plugin) { return Prop(name, plugin, false); }

		public TweenParms Ease(EaseType easeType) { return Ease(easeType, defOvershoot); }
		public TweenParms Ease(EaseType easeType, float backOvershoot)
		{
			ease = easeType;
			overshoot = backOvershoot;
			return this;
		}

		public TweenParms Delay(float seconds) { delay = seconds; return this; }

		// A negative count loops without end; with Yoyo each leg (there, or back) is one loop.
		public TweenParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
		public TweenParms UpdateType(UpdateType type) { updateType = type; return this; }
		public TweenParms AutoKill(bool kill) { autoKill = kill; return this; }
	}

	internal sealed class PropSpec
	{
		internal string name;
		internal object end;
		internal bool relative;
		internal PlugSetFloat plugin;

		internal string Key { get { return plugin != null ? plugin.property ?? name : name; } }
	}

	public class Tweener
	{
		const double tolerance = 1e-4;

		internal readonly object target;
		internal UpdateType updateType;
		internal bool killed;
		public float duration { get; private set; }
		float delay, overshoot;
		EaseType ease;
		int loops;
		LoopType loopType;
		Action onComplete;
		bool autoKill, from, started, paused, complete;
		List<PropSpec> specs;
		readonly List<KeyValuePair<string, Action<float>>> channels = new List<KeyValuePair<string, Action<float>>>();
		double elapsed;

		internal Tweener(object target, float duration, TweenParms parms, bool from)
		{
			this.target = target;
			Set(duration, parms, from);
		}

		void Set(float duration, TweenParms p, bool from)
		{
			this.duration = duration;
			this.from = from;
			delay = p.delay;
			ease = p.ease;
			overshoot = p.overshoot;
			loops = p.loops;
			loopType = p.loopType;
			onComplete = p.onComplete;
			autoKill = p.autoKill;
			updateType = p.updateType ?? HOTween.defUpdateType;
			specs = new List<PropSpec>(p.props);
			channels.Clear();
			elapsed = 0;
			started = paused = complete = false;
		}

		// A From tween reads the current values (its end) and shows its given values at once.
		internal void Begin()
		{
			if (!from) return;
			Startup();
			Apply(0f);
		}

		// Back to the start and playing again (after the delay), with the start values read before.
		public void Restart()
		{
			if (killed) return;
			elapsed = 0;
			paused = complete = false;
			if (started) Apply(0f);
		}

		// Back to the start and paused.
		public void Rewind()
		{
			if (killed) return;
			elapsed = 0;
			complete = false;
			paused = true;
			if (started) Apply(0f);
		}

		// Plays again from the beginning as a new tween of the given kind, duration and settings.
		public void ResetAndChangeParms(TweenType tweenType, float newDuration, TweenParms newParms)
		{
			if (killed) return;
			Set(newDuration, newParms, tweenType == TweenType.From);
			Begin();
		}

		internal void Advance(float delta)
		{
			if (target is UnityEngine.Object o && !o)
			{
				killed = true;
				return;
			}
			if (paused || complete) return;
			elapsed += delta;
			if (elapsed < delay) return;
			if (!started) Startup();
			double t = elapsed - delay, d = Math.Max(duration, 1e-6f);
			int count = Math.Max(loops, 1);
			if (loops >= 0 && t >= d * count - tolerance)
			{
				bool back = loopType == LoopType.Yoyo && count % 2 == 0;
				Apply(back ? 0f : 1f);
				complete = true;
				if (onComplete != null) onComplete();
				if (autoKill && complete) killed = true;
				return;
			}
			long leg = (long)(t / d);
			float v = (float)((t - leg * d) / d);
			Apply(Easing.Eval(ease, loopType == LoopType.Yoyo && leg % 2 == 1 ? 1f - v : v, overshoot));
		}

		void Apply(float v)
		{
			if (from) v = 1f - v;
			foreach (KeyValuePair<string, Action<float>> c in channels) c.Value(v);
		}

		// Reads the start values and, with the overwrite manager on, takes these properties away
		// from older tweens playing on the same target (one left with none is killed).
		void Startup()
		{
			started = true;
			channels.Clear();
			foreach (PropSpec p in specs)
			{
				Action<float> apply = Channel(p);
				if (apply != null) channels.Add(new KeyValuePair<string, Action<float>>(p.Key, apply));
			}
			if (!HOTween.overwrite || channels.Count == 0) return;
			foreach (Tweener other in HOTween.tweens)
			{
				if (other == this || other.killed || !other.started || other.paused || other.complete || !ReferenceEquals(other.target, target) || other.channels.Count == 0) continue;
				other.channels.RemoveAll(c => channels.Exists(m => m.Key == c.Key));
				if (other.channels.Count == 0) other.killed = true;
			}
		}

		// The setter of one property as a function of the eased time (0 start, 1 end, beyond for overshoot).
		Action<float> Channel(PropSpec p)
		{
			Func<object> get;
			Action<object> set;
			Type type;
			object end = p.end;
			if (p.plugin != null)
			{
				Material m = target as Material;
				string name = p.Key;
				if (m == null) return Warn(p, "PlugSetFloat needs a Material");
				get = () => m.GetFloat(name);
				set = x => m.SetFloat(name, (float)x);
				type = typeof(float);
				end = p.plugin.endValue;
			}
			else
			{
				MemberInfo[] found = target == null ? new MemberInfo[0]
					: target.GetType().GetMember(p.name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance);
				if (found.Length == 0) return Warn(p, "no public field or property");
				if (found[0] is FieldInfo f)
				{
					get = () => f.GetValue(target);
					set = x => f.SetValue(target, x);
					type = f.FieldType;
				}
				else
				{
					PropertyInfo pi = (PropertyInfo)found[0];
					if (!pi.CanRead || !pi.CanWrite) return Warn(p, "property not readable and writable");
					get = () => pi.GetValue(target);
					set = x => pi.SetValue(target, x);
					type = pi.PropertyType;
				}
			}
			bool rel = p.relative;
			if (type == typeof(float) && end is IConvertible)
			{
				float s = (float)get(), e = Convert.ToSingle(end) + (rel ? s : 0f);
				return v => set(s + (e - s) * v);
			}
			if (type == typeof(Vector3) && end is Vector3 ev)
			{
				Vector3 s = (Vector3)get(), e = rel ? s + ev : ev;
				return v => set(s + (e - s) * v);
			}
			if (type == typeof(Color) && end is Color ec)
			{
				Color s = (Color)get(), e = rel ? s + ec : ec;
				return v => set(s + (e - s) * v);
			}
			if (type == typeof(Quaternion) && end is Quaternion eq)
			{
				Quaternion s = (Quaternion)get(), e = rel ? s * eq : eq;
				return v => set(Slerp(s, e, v));
			}
			if (type == typeof(Quaternion) && end is Vector3 angles)
			{
				// Euler angles: relative turns by them from the start (a 720 degree spin turns twice);
				// absolute goes from the start's Euler angles to them.
				Quaternion s = (Quaternion)get();
				if (rel) return v => set(s * Quaternion.Euler(angles * v));
				Vector3 se = s.eulerAngles;
				return v => set(Quaternion.Euler(se + (angles - se) * v));
			}
			return Warn(p, "end value " + (end == null ? "null" : end.GetType().Name) + " does not fit " + type.Name);
		}

		Action<float> Warn(PropSpec p, string why)
		{
			Debug.Log("HOTween: " + (target == null ? "null" : target.GetType().Name) + "." + p.name + " is not tweened: " + why);
			return null;
		}

		// Shortest-path spherical interpolation that also runs past 0..1 for overshooting eases.
		static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			double d = Quaternion.Dot(a, b);
			if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			double wa = 1 - t, wb = t;
			if (d < 0.9995)
			{
				double th = Math.Acos(d), sn = Math.Sin(th);
				wa = Math.Sin((1 - t) * th) / sn;
				wb = Math.Sin(t * th) / sn;
			}
			Quaternion q = new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
			float n = Mathf.Sqrt(Quaternion.Dot(q, q));
			return n < 1e-10f ? b : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	internal static class Easing
	{
		internal static float Eval(EaseType ease, float t, float s)
		{
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseOutCubic: t -= 1f; return t * t * t + 1f;
				case EaseType.EaseInBack: return t * t * ((s + 1f) * t - s);
				case EaseType.EaseOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
				case EaseType.EaseInOutBack:
					s *= 1.525f;
					t *= 2f;
					if (t < 1f) return 0.5f * t * t * ((s + 1f) * t - s);
					t -= 2f;
					return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
				case EaseType.EaseOutElastic:
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					const float period = 0.3f;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4f) * 2 * Math.PI / period)) + 1f;
				default: return -t * (t - 2f);
			}
		}
	}
}
