// Stand-in for UnityEngine.Input, Touch, KeyCode and Screen: a plain device whose values a host or test sets (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;

		static HashSet<string> keys = new HashSet<string>();
		static HashSet<string> keysDown = new HashSet<string>();
		static HashSet<string> keysUp = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		// The first touch also moves the mouse position, as the engine simulates the mouse with touches.
		public static void SetTouches(params Touch[] t)
		{
			touches = t ?? new Touch[0];
			if (touches.Length > 0)
				mousePosition = touches[0].position;
		}

		/// <summary>
		/// A name with no entry gives false in this stub, unlike Unity, which throws an
		/// ArgumentException for an unknown key name.
		/// </summary>
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static bool GetKey(KeyCode key) { return keys.Contains(KeyName(key)); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(KeyName(key)); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(KeyName(key)); }
		public static void SetKey(string name, bool on) { Set(keys, name, on); }
		public static void SetKeyDown(string name, bool on) { Set(keysDown, name, on); }
		public static void SetKeyUp(string name, bool on) { Set(keysUp, name, on); }
		public static void SetKey(KeyCode key, bool on) { Set(keys, KeyName(key), on); }
		public static void SetKeyDown(KeyCode key, bool on) { Set(keysDown, KeyName(key), on); }
		public static void SetKeyUp(KeyCode key, bool on) { Set(keysUp, KeyName(key), on); }

		/// <summary>
		/// An axis that was never set reads as 0 here, unlike Unity, which throws an
		/// ArgumentException for an axis not set up in the input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static void SetMouseButtonDown(int button, bool on) { mouseDown[button] = on; }
		public static void SetMouseButtonUp(int button, bool on) { mouseUp[button] = on; }

		/// Clears every key, axis, button and touch (a test starts from an idle device).
		public static void ResetAll()
		{
			keys.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear();
			mouse = new bool[3]; mouseDown = new bool[3]; mouseUp = new bool[3];
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
		}

		static void Set(HashSet<string> set, string name, bool on)
		{
			if (on) set.Add(name); else set.Remove(name);
		}

		static string KeyName(KeyCode key)
		{
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				case KeyCode.LeftAlt: return "left alt";
				case KeyCode.RightAlt: return "right alt";
			}
			if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)key - (int)KeyCode.Alpha0).ToString();
			return key.ToString().ToLowerInvariant();
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 96f;
		public static ScreenOrientation orientation = ScreenOrientation.AutoRotation;

		/// <summary>
		/// Unity's currentResolution is read-only and reports the display's resolution; here it
		/// mirrors width and height, can be assigned, and always reports a refresh rate of 60.
		/// </summary>
		public static Resolution currentResolution {
			get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
			set { width = value.width; height = value.height; }
		}

		/// <summary>
		/// The fullscreen flag is ignored in this stub, while Unity also switches the window's
		/// fullscreen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
		}
	}

	public enum CursorMode { Auto, ForceSoftware }
}
