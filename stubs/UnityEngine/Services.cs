// Plain stand-in for the Unity engine's player services: Input and Screen (state the host sets each
// frame), Application, PlayerPrefs (kept in memory for the run), Debug, and WWW/WWWForm (a real
// HTTP POST; the setting WWW_BASE_URL replaces the scheme and host of every request).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Space, LeftShift, RightShift, LeftControl, RightControl }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static readonly Queue<char> typed = new Queue<char>();
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool touchSupported;
		public static string inputString = "";

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && keysBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return button < 3 && buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return button < 3 && buttons[button] && !buttonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return button < 3 && !buttons[button] && buttonsBefore[button]; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// The host's side: what the device reports for the coming frame.
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
		public static void SetTouches(params Touch[] now) { touches = now; }
		public static void Type(string text) { foreach (char c in text) typed.Enqueue(c); }
		public static bool Typing { get { return typed.Count > 0; } }

		/// <summary>
		/// One queued character per frame becomes inputString in this stub, while Unity's
		/// inputString holds every character typed during that frame.
		/// </summary>
		internal static void BeginFrame() { inputString = typed.Count > 0 ? typed.Dequeue().ToString() : ""; }
		internal static void EndFrame()
		{
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			Array.Copy(buttons, buttonsBefore, 3);
		}
		internal static void Reset()
		{
			keys.Clear();
			keysBefore.Clear();
			Array.Clear(buttons);
			Array.Clear(buttonsBefore);
			typed.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			touchSupported = false;
			inputString = "";
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 800, height = 600, sleepTimeout;
		public static ScreenOrientation orientation;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(int level) { Engine.RequestLevel(level); }
		public static void Quit()
		{
			Engine.quit = true;
			Engine.log("Application.Quit");
		}
		/// <summary>
		/// This stub only logs the script, unlike Unity, which runs it in the web page that hosts
		/// the player.
		/// </summary>
		public static void ExternalEval(string script) { Engine.log("ExternalEval: " + script); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Engine.log("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void Save() { }
		internal static void Reset() { values.Clear(); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string url;
		public string text = "";
		public string error;

		public WWW(string url, WWWForm form)
		{
			Uri target = new Uri(url);
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
			// With WWW_BASE_URL unset, nothing is sent: the request is complete at once with a
			// host error, whereas Unity would contact the URL's own host.
			if (string.IsNullOrEmpty(baseUrl))
			{
				this.url = url;
				error = "Couldn't resolve host '" + target.Host + "'";
				request = Task.CompletedTask;
				return;
			}
			this.url = baseUrl.TrimEnd('/') + target.PathAndQuery;
			request = Post(new FormUrlEncodedContent(form.fields));
		}

		async Task Post(HttpContent content)
		{
			try
			{
				HttpResponseMessage answer = await client.PostAsync(url, content);
				text = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }

		// The frame loop waits for the answer on the frame after the request, so runs repeat exactly.
		internal bool Wait()
		{
			request.Wait();
			return true;
		}
	}
}
