// Stand-in for the keyboard, mouse and touch screen: the state of each frame comes from the
// player's input script (or a test) through Engine.Input; the engine's default axes and buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Return, Space, A, D, P, S, W,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, LeftAlt,
	}

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position;
	}

	public static class Input
	{
		internal enum Ev { MouseDown, MouseUp, KeyDown, Type }
		internal static readonly List<(Ev kind, int button, KeyCode key, string text, Vector3 pos)> events = new List<(Ev, int, KeyCode, string, Vector3)>();
		static readonly List<(int frame, Action act)> queue = new List<(int, Action)>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly bool[] button = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
		static Vector3 mouse, lastMouse;
		static List<Touch> touchList = new List<Touch>();
		static GameObject hover, pressed;

		public static bool multiTouchEnabled;
		public static Vector3 acceleration => Vector3.zero;
		public static Vector3 mousePosition => mouse;
		public static Touch[] touches => touchList.ToArray();
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int i) => touchList[i];

		internal static void Reset()
		{
			events.Clear(); queue.Clear(); held.Clear(); down.Clear(); touchList.Clear();
			Array.Clear(button); Array.Clear(buttonDown); Array.Clear(buttonUp);
			mouse = lastMouse = Vector3.zero; hover = pressed = null;
		}

		static KeyCode Key(string name) => Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;

		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyDown(string k) => GetKeyDown(Key(k));
		public static bool GetMouseButton(int b) => button[b];
		public static bool GetMouseButtonDown(int b) => buttonDown[b];
		public static bool GetMouseButtonUp(int b) => buttonUp[b];

		/// <summary>
		/// Names other than Fire1 and Fire2 give false here; Unity throws an ArgumentException for
		/// a button that is not set up and also defines defaults such as Fire3 and Jump.
		/// </summary>
		static bool Button(string name, Func<KeyCode, bool> key, bool[] mouseState) => name switch
		{
			"Fire1" => key(KeyCode.LeftControl) || mouseState[0],
			"Fire2" => key(KeyCode.LeftAlt) || mouseState[1],
			_ => false,
		};
		public static bool GetButton(string name) => Button(name, GetKey, button);
		public static bool GetButtonDown(string name) => Button(name, GetKeyDown, buttonDown);

		/// <summary>
		/// An unknown axis name gives 0 here, while Unity throws an ArgumentException for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxisRaw(string name)
		{
			float Pair(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2) =>
				(GetKey(pos1) || GetKey(pos2) ? 1 : 0) - (GetKey(neg1) || GetKey(neg2) ? 1 : 0);
			return name switch
			{
				"Horizontal" => Pair(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D),
				"Vertical" => Pair(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W),
				"Mouse X" => (mouse.x - lastMouse.x) * 0.1f,
				"Mouse Y" => (mouse.y - lastMouse.y) * 0.1f,
				_ => 0,
			};
		}
		/// <summary>
		/// No smoothing is applied here, while Unity's GetAxis moves keyboard axes gradually by
		/// their sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string name) => GetAxisRaw(name);

		// One event of the input script, without its time: it takes effect at the next frame.
		public static void Queue(string line)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
			void At(int frame, Action act) => queue.Add((Time.frameCount + 1 + frame, act));
			switch (a[0])
			{
				case "key":
					var k = Key(string.Join(" ", a.Skip(1).Take(a.Length - 2)));
					if (a[^1] == "down") At(0, () => { held.Add(k); down.Add(k); events.Add((Ev.KeyDown, 0, k, null, mouse)); });
					else At(0, () => held.Remove(k));
					break;
				case "mouse": At(0, () => mouse = new Vector3(F(1), F(2))); break;
				case "press": At(0, () => Press(int.Parse(a[1]))); break;
				case "release": At(0, () => Release(int.Parse(a[1]))); break;
				case "click":
					At(0, () => { mouse = new Vector3(F(1), F(2)); Press(0); });
					At(1, () => Release(0));
					break;
				case "drag":
					const int steps = 10;
					At(0, () => { mouse = new Vector3(F(1), F(2)); Press(0); });
					for (int i = 1; i <= steps; i++)
					{
						float t = i / (float)steps;
						At(i, () => mouse = new Vector3(F(1) + (F(3) - F(1)) * t, F(2) + (F(4) - F(2)) * t));
					}
					At(steps + 1, () => Release(0));
					break;
				case "tap":
					var touch = new Touch { fingerId = 0, position = new Vector2(F(1), F(2)), tapCount = a.Length > 3 ? int.Parse(a[3]) : 1 };
					At(0, () => touchList.Add(touch));
					At(2, () => touchList.Clear());
					break;
				case "type": At(0, () => events.Add((Ev.Type, 0, KeyCode.None, line.Substring(line.IndexOf("type") + 5), mouse))); break;
				default: Engine.Print("error: unknown input event: " + line); break;
			}
		}

		static void Press(int b) { button[b] = true; buttonDown[b] = true; events.Add((Ev.MouseDown, b, KeyCode.None, null, mouse)); }
		static void Release(int b) { button[b] = false; buttonUp[b] = true; events.Add((Ev.MouseUp, b, KeyCode.None, null, mouse)); }

		internal static void BeginFrame()
		{
			down.Clear(); events.Clear();
			Array.Clear(buttonDown); Array.Clear(buttonUp);
			lastMouse = mouse;
			foreach (var q in queue.Where(q => q.frame <= Time.frameCount).ToList()) { queue.Remove(q); q.act(); }
		}

		// OnMouseOver/OnMouseExit for the collider under the pointer, OnMouseUp on release.
		internal static void MouseMessages()
		{
			var cam = Camera.main;
			GameObject now = null;
			if (cam && Physics.Raycast(cam.ScreenPointToRay(mouse), out RaycastHit hit, float.MaxValue)) now = hit.collider.gameObject;
			if (hover && hover != now) hover.SendMessage("OnMouseExit");
			hover = now;
			if (buttonDown[0]) pressed = now;
			if (now) now.SendMessage("OnMouseOver");
			if (buttonUp[0] && pressed) { pressed.SendMessage("OnMouseUp"); pressed = null; }
		}
	}
}
