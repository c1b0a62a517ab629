// Plain stand-in for the Unity engine's sound and animation, which play nothing: a clip lasts its
// length (a sound length / pitch of real time, unless looping; an animation length / speed of game
// time), animation states by name (an unknown name gets a 1 s state), queues, and animation events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f, volume = 1f;
		public bool loop, playOnAwake = true;
		float startedAt = -1f;

		public void Play() { startedAt = clip == null ? -1f : Time.realtimeSinceStartup; }
		public void Stop() { startedAt = -1f; }
		public bool isPlaying
		{
			get { return startedAt >= 0f && (loop || Time.realtimeSinceStartup - startedAt < clip.length / pitch); }
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		internal float Duration { get { return clip.length / speed; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<AnimationState> queue = new List<AnimationState>();
		AnimationState current;
		float startedAt, lastTick;

		/// <summary>
		/// An unknown name makes and keeps a new state with a 1 s clip in this stub, where Unity
		/// gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { name = name, clip = clip }; }

		/// <summary>
		/// Returns true in this stub even for a name no clip was added under, where Unity returns
		/// false when the animation cannot be played.
		/// </summary>
		public bool Play(string name)
		{
			queue.Clear();
			Begin(this[name], Time.time);
			return true;
		}
		public void Stop()
		{
			queue.Clear();
			current = null;
		}
		/// <summary>
		/// Switches at once with no blend, here and in the queued form, whose fade length is
		/// ignored; Unity fades the weights over that length.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFadeQueued(string name) { CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
		public void CrossFadeQueued(string name, float fadeLength, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || current == null) Begin(this[name], Time.time);
			else queue.Add(this[name]);
		}
		public bool IsPlaying(string name)
		{
			Tick();
			return current != null && current.name == name;
		}
		public bool isPlaying { get { Tick(); return current != null; } }

		void Begin(AnimationState s, float at)
		{
			current = s;
			startedAt = lastTick = at;
		}

		// Plays on through the queue up to the present game time, sending the clips' events on the way.
		internal void Tick()
		{
			while (current != null)
			{
				bool loops = current.wrapMode == WrapMode.Loop || current.wrapMode == WrapMode.PingPong;
				float end = startedAt + current.Duration;
				float upTo = loops ? Time.time : Mathf.Min(Time.time, end);
				AnimationState playing = current;
				foreach (AnimationEvent e in current.clip.events.ToList())
				{
					float at = startedAt + e.time / current.speed;
					if (at > lastTick && at <= upTo) gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
				}
				if (current != playing) return;
				lastTick = upTo;
				if (loops || Time.time < end) return;
				current = null;
				if (queue.Count > 0)
				{
					AnimationState next = queue[0];
					queue.RemoveAt(0);
					Begin(next, end);
				}
			}
		}
	}
}
