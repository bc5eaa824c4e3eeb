// Stand-in for the Unity engine (UnityEngine): time, input, preferences, application, screen, log and web requests.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None,
		Backspace,
		Tab,
		Return,
		Escape,
		Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	// Fed by the host: what it holds is seen from the next frame on.
	public static class Input
	{
		static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		static readonly HashSet<string> heldButtons = new HashSet<string>();
		static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>(), lastFrameKeys = new HashSet<KeyCode>();
		static HashSet<string> frameButtons = new HashSet<string>(), lastFrameButtons = new HashSet<string>();
		static Touch[] currentTouches = new Touch[0];
		static float horizontal, vertical;

		public static void SetHeld(IEnumerable<KeyCode> keys, IEnumerable<string> buttons)
		{
			heldKeys.Clear();
			heldKeys.UnionWith(keys);
			heldButtons.Clear();
			heldButtons.UnionWith(buttons);
		}

		public static void SetTouches(params Touch[] touches)
		{
			currentTouches = touches;
		}

		internal static void Reset()
		{
			SetHeld(new KeyCode[0], new string[0]);
			frameKeys.Clear();
			lastFrameKeys.Clear();
			frameButtons.Clear();
			lastFrameButtons.Clear();
			currentTouches = new Touch[0];
			horizontal = vertical = 0f;
		}

		internal static void BeginFrame(float deltaTime)
		{
			lastFrameKeys = frameKeys;
			frameKeys = new HashSet<KeyCode>(heldKeys);
			lastFrameButtons = frameButtons;
			frameButtons = new HashSet<string>(heldButtons);
			// Only the arrow keys drive the axes here, while Unity's default Horizontal and
			// Vertical axes also read A/D, W/S and joysticks.
			horizontal = MoveAxis(horizontal, KeyCode.RightArrow, KeyCode.LeftArrow, deltaTime);
			vertical = MoveAxis(vertical, KeyCode.UpArrow, KeyCode.DownArrow, deltaTime);
		}

		// As Unity's keyboard axes: sensitivity 3, gravity 3, snapping to 0 when turned round.
		static float MoveAxis(float value, KeyCode positive, KeyCode negative, float deltaTime)
		{
			float target = (frameKeys.Contains(positive) ? 1f : 0f) - (frameKeys.Contains(negative) ? 1f : 0f);
			if (target != 0f && value != 0f && Math.Sign(target) != Math.Sign(value))
			{
				value = 0f;
			}
			return Mathf.MoveTowards(value, target, 3f * deltaTime);
		}

		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		public static float GetAxis(string axisName)
		{
			// An unknown axis name gives 0 here, whereas Unity throws.
			return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
		}

		public static bool GetKey(KeyCode key) { return frameKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) && !lastFrameKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !frameKeys.Contains(key) && lastFrameKeys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return frameButtons.Contains(buttonName) && !lastFrameButtons.Contains(buttonName); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return Engine.PendingLevel != null; } }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.PendingLevel = name;
		}

		/// <summary>
		/// Only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		/// <summary>
		/// Only stored here; in Unity this setting controls when the device screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	// A real HTTP GET. `redirectTo`, when set, sends every request to that address instead (a server on this machine).
	public class WWW
	{
		public static Uri redirectTo;
		/// <summary>
		/// The five-second timeout belongs to this stub; Unity's WWW sets none.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		readonly Task request;

		public string error { get; private set; }

		public WWW(string url)
		{
			request = Fetch(redirectTo == null ? new Uri(url) : new Uri(redirectTo, new Uri(url).PathAndQuery));
		}

		async Task Fetch(Uri address)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
				{
					response.EnsureSuccessStatusCode();
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		internal void WaitUntilDone()
		{
			request.Wait();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}
}
