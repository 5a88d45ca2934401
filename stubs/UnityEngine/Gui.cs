// Stand-in for the renderer and the legacy GUI: textures and materials are named placeholders,
// GUI calls are recorded as what the frame drew (the player prints it), buttons answer the
// mouse releases of the frame, text fields take the typed text, the camera projects plainly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored; Unity's Texture2D keeps it as width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool own;
		internal bool visible;
		// As in the engine, the first use of .material gives this renderer a material of its own.
		public Material material
		{
			// The copy keeps the source's name, while Unity names its instance with " (Instance)"
			// appended.
			get { if (!own) { sharedMaterial = new Material(sharedMaterial); own = true; } return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
	}

	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEnergy;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor = Color.black;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c && c.enabled);
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);

		float Focal => Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.rotation.inverse * (p - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(Screen.width / 2f + l.x / z * Focal, Screen.height / 2f + l.y / z * Focal, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var l = new Vector3((s.x - Screen.width / 2f) / Focal * s.z, (s.y - Screen.height / 2f) / Focal * s.z, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s) =>
			new Ray(transform.position, transform.rotation * new Vector3((s.x - Screen.width / 2f) / Focal, (s.y - Screen.height / 2f) / Focal, 1));

		// OnBecameVisible/OnBecameInvisible: in front of the main camera and inside the screen.
		internal static void Visibility()
		{
			var cam = main;
			foreach (var go in Engine.Live())
				foreach (var r in go.components.OfType<Renderer>().ToArray())
				{
					bool now = false;
					if (cam && r.enabled)
					{
						// Only the main camera and the transform's position count here, while
						// Unity tests the renderer's bounds against every camera.
						Vector3 s = cam.WorldToScreenPoint(r.transform.position);
						now = s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
					}
					if (now == r.visible || r.destroyed) continue;
					r.visible = now;
					go.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}
	}

	public class GUIStyle
	{
		public string name = "";
		public static implicit operator GUIStyle(string name) => GUI.Style(name);
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" },
			textField = new GUIStyle { name = "textfield" }, horizontalSlider = new GUIStyle { name = "horizontalslider" };
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static List<Engine.Item> drawn = new List<Engine.Item>();
		static List<Engine.Item> drawing = new List<Engine.Item>();
		static (Input.Ev kind, int button, KeyCode key, string text, Vector3 pos)? current;
		static readonly HashSet<string> missing = new HashSet<string>();
		static readonly GUISkin builtin = new GUISkin();

		internal static void Reset() { skin = null; matrix = Matrix4x4.identity; drawn.Clear(); missing.Clear(); }

		internal static GUIStyle Style(string name)
		{
			var s = skin ?? builtin;
			var st = s.customStyles.FirstOrDefault(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase))
				?? new[] { s.label, s.button, s.textField, s.horizontalSlider }.FirstOrDefault(c => c.name == name.ToLowerInvariant());
			if (st != null) return st;
			if (missing.Add(name)) Engine.Print($"error: Unable to find style '{name}' in skin '{s.name}'");
			return new GUIStyle { name = name };
		}

		// One pass to draw, then one pass per mouse or key event of the frame.
		internal static void Frame(Action onGUI)
		{
			drawing = new List<Engine.Item>();
			current = null;
			onGUI();
			var draw = drawing;
			foreach (var e in Input.events.ToArray())
			{
				drawing = new List<Engine.Item>();
				current = e;
				onGUI();
			}
			current = null;
			drawn = draw;
		}

		static Rect Record(Rect r, string text, GUIStyle style)
		{
			r = matrix.Apply(r);
			drawing.Add(new Engine.Item(text, style?.name ?? "", new Rect((float)Math.Round(r.x), (float)Math.Round(r.y), (float)Math.Round(r.width), (float)Math.Round(r.height))));
			return r;
		}
		static string Name(Texture t) => t ? "[" + t.name + "]" : "[]";
		static Vector3 GuiMouse(Vector3 p) => new Vector3(p.x, Screen.height - p.y);

		public static void Label(Rect r, string text, GUIStyle style) => Record(r, text, style);
		public static void Label(Rect r, Texture image) => Record(r, Name(image), skin?.label ?? builtin.label);

		public static bool Button(Rect r, string text, GUIStyle style)
		{
			r = Record(r, text, style);
			// A left release over the rect is enough here; Unity's button also needs the press to
			// have started on it.
			bool hit = current is { kind: Input.Ev.MouseUp, button: 0 } e && r.Contains(GuiMouse(e.pos));
			// As in the engine, a button that takes the release uses the event: later controls of the pass do not see it.
			if (hit) current = null;
			return hit;
		}

		public static string TextField(Rect r, string text, int maxLength)
		{
			Record(r, text, skin?.textField ?? builtin.textField);
			// Every text field drawn in the pass takes the typed text here, while Unity gives it
			// only to the field that has keyboard focus.
			if (current is { kind: Input.Ev.Type } e)
			{
				text += e.text;
				if (text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			else if (current is { kind: Input.Ev.KeyDown, key: KeyCode.Backspace } && text.Length > 0) text = text.Substring(0, text.Length - 1);
			return text;
		}

		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			r = Record(r, value.ToString("0.###"), skin?.horizontalSlider ?? builtin.horizontalSlider);
			if (current is { kind: Input.Ev.MouseDown or Input.Ev.MouseUp } e && r.Contains(GuiMouse(e.pos)))
				value = left + (right - left) * Mathf.Clamp01((GuiMouse(e.pos).x - r.x) / r.width);
			return value;
		}
	}
}
