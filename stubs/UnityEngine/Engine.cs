// Stand-in for the engine's player loop: the host side that the player (player/) and the tests
// drive. It keeps the objects, runs the messages, coroutines, invokes, physics and GUI of each
// frame in the engine's order, loads the scenes that the player registers, and prints the run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object wait;
		internal float waitUntil;
		internal bool done;
	}

	public static class Engine
	{
		public record Item(string Text, string Style, Rect Rect)
		{
			public override string ToString() => $"{Style} \"{Text}\" {Rect}";
		}

		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<Type, int> Order = new Dictionary<Type, int>();
		public static TextWriter Out = Console.Out;
		public static string PrefsPath = "playerprefs.txt";
		public static int Fps = 60;
		public static float RealTime;
		public static List<Item> Drawn = new List<Item>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static int nextOrder;
		internal static bool building;
		internal static List<GameObject> built = new List<GameObject>();
		internal static List<(Object o, float t)> destroyQueue = new List<(Object, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(MonoBehaviour b, string m, float t)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(string name, bool additive)> loads = new List<(string, bool)>();
		static float fixedAccum;
		static string lastScreen = "";
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			foreach (var go in objects.ToArray()) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); built.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear();
			Drawn.Clear(); lastScreen = ""; fixedAccum = 0; RealTime = 0;
			Time.Reset(); UnityEngine.Input.Reset(); GUI.Reset(); Physics.Reset();
			Application.loadedLevelName = "";
			PlayerPrefs.Load();
		}

		public static void Input(string ev) => UnityEngine.Input.Queue(ev);

		public static void Print(string line) => Out.WriteLine($"[{RealTime,7:0.00}] {line}");

		public static void Prefab(GameObject root)
		{
			root.template = true;
			foreach (Transform t in root.transform) Prefab(t.gameObject);
		}

		internal static List<GameObject> Live() => objects.FindAll(go => !go.destroyed && go.active);

		static List<MonoBehaviour> Behaviours() => Live().SelectMany(go => go.components.OfType<MonoBehaviour>())
			.Where(b => b.awoken).OrderBy(b => Order.TryGetValue(b.GetType(), out int o) ? o : 0).ToList();

		static bool Runs(Behaviour b) => b && b.enabled && b.gameObject.active;

		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}

		internal static object Send(Behaviour b, string message, object arg = null)
		{
			var m = FindMethod(b.GetType(), message);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Any message whose method returns an IEnumerator starts a coroutine here, Awake
				// and Update included; Unity accepts this for messages such as Start but rejects
				// it with an error for Awake and Update.
				if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, null);
				return r;
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); return null; }
		}

		internal static void Report(Exception ex)
		{
			string at = ex.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(".cs:"))?.Trim() ?? "";
			Print($"error: {ex.GetType().Name}: {ex.Message} {at}");
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
			if (!b || !b.gameObject.active) return;
			Send(b, "Main");
			if (Runs(b)) Send(b, "OnEnable");
		}

		static void WakeAll(List<GameObject> gos)
		{
			foreach (var go in gos)
				foreach (var c in go.components.ToArray())
					if (go.active && c) Wake(c);
		}

		// Instantiate: copies the hierarchy, its components' serialized fields (references into the
		// hierarchy point at the copies), then wakes the live copies before it returns.
		internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			var made = new List<GameObject>();
			GameObject Copy(GameObject g, Transform parent)
			{
				var n = new GameObject(g.name) { tag = g.tag, _active = g._active };
				made.Add(n);
				map[g] = n; map[g.transform] = n.transform;
				if (parent != null) n.transform.parent = parent;
				n.transform.localPosition = g.transform.localPosition;
				n.transform.localRotation = g.transform.localRotation;
				n.transform.localScale = g.transform.localScale;
				foreach (var c in g.components)
				{
					if (c is Transform || c.destroyed) continue;
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.gameObject = n; n.components.Add(k);
					map[c] = k; pairs.Add((c, k));
				}
				foreach (Transform child in g.transform) Copy(child.gameObject, n.transform);
				return n;
			}
			var root = Copy(source, null);
			root.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (building) built.AddRange(made); else WakeAll(made);
			return root;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				// A script's fields are copied as the engine serializes them; the stand-in's own components whole.
				bool script = from is MonoBehaviour && t.Namespace != "UnityEngine";
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					// Private fields marked SerializeField and List<T> fields keep their initial
					// values in the copy here, while Unity copies both when their types are
					// serializable.
					if (script && !(f.IsPublic && Serializable(f.FieldType))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			return v;
		}

		/// <summary>
		/// No OnDestroy message is sent here; Unity sends OnDestroy to each awoken MonoBehaviour it
		/// destroys, after OnDisable.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components) { Disable(c); c.destroyed = true; }
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				// Destroying a Transform does nothing and reports nothing here, while Unity
				// refuses it with an error message.
				if (c is Transform) return;
				Disable(c);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static void Disable(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (b.awoken && b.enabled && c.gameObject.active) Send(b, "OnDisable");
			StopCoroutines(b);
		}

		internal static void StopCoroutines(Behaviour b)
		{
			foreach (var co in coroutines) if (co.owner == (object)b) co.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (Advance(co)) coroutines.Add(co);
			return co;
		}

		static bool Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception ex) { Report(ex); more = false; }
			if (!more || co.done) { co.done = true; return false; }
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
			else if (co.wait is IEnumerator ie) co.wait = StartCoroutine(co.owner, ie, null);
			return true;
		}

		static bool Ready(Coroutine co) => co.wait switch
		{
			WaitForSeconds _ => Time.time >= co.waitUntil,
			WWW w => w.isDone,
			Coroutine c => c.done,
			_ => true,
		};

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.active) { co.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.t <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (i.b) Send(i.b, i.m);
			}
		}

		static void Each(string message, Func<MonoBehaviour, bool> also = null)
		{
			foreach (var b in Behaviours())
				if (Runs(b) && b.started && (also == null || also(b))) Send(b, message);
		}

		public static void Load(string name) => LoadNow(name, false);

		static void LoadNow(string name, bool additive)
		{
			if (!Scenes.TryGetValue(name, out var build)) { Print($"error: scene '{name}' is not in the player's scenes"); return; }
			if (!additive)
				foreach (var go in objects.ToArray())
					if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			Print((additive ? "scene (additive): " : "scene: ") + name);
			if (!additive) Application.loadedLevelName = name;
			building = true; built.Clear();
			try { build(); } finally { building = false; }
			var made = built.ToList(); built.Clear();
			WakeAll(made);
		}

		public static void Run(float seconds)
		{
			float end = RealTime + seconds - 0.5f / Fps;
			while (RealTime < end) Step();
		}

		public static void Step()
		{
			float dt = 1f / Fps;
			RealTime += dt;
			Time.frameCount++;
			WWW.Settle();
			UnityEngine.Input.BeginFrame();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours())
				if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
			fixedAccum += Time.deltaTime;
			while (Time.timeScale > 0 && fixedAccum >= Time.fixedDeltaTime)
			{
				fixedAccum -= Time.fixedDeltaTime;
				float saved = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = saved;
			}
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			Camera.Visibility();
			UnityEngine.Input.MouseMessages();
			AudioSource.Advance(dt);
			GUI.Frame(() => Each("OnGUI", b => { GUI.skin = null; GUI.matrix = Matrix4x4.identity; return true; }));
			foreach (var d in destroyQueue.Where(d => d.t <= Time.time).ToArray())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.o);
			}
			foreach (var (name, additive) in loads.ToArray()) { loads.Remove((name, additive)); LoadNow(name, additive); }
			PrintScreen();
		}

		public static void Quit()
		{
			// Only OnApplicationQuit is sent, and the objects stay; Unity then disables and
			// destroys every object as well.
			foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
		}

		static void PrintScreen()
		{
			var texts = Live().SelectMany(go => go.components.OfType<GUIText>()).Where(g => g.enabled)
				.Select(g => new Item(g.text, "GUIText:" + g.name, new Rect()));
			var images = Live().SelectMany(go => go.components.OfType<GUITexture>()).Where(g => g.enabled && g.texture)
				.Select(g => new Item("[" + g.texture.name + "]", "GUITexture:" + g.name, new Rect()));
			Drawn = GUI.drawn.Concat(texts).Concat(images).ToList();
			string screen = string.Join("\n", Drawn.Select(i => "    " + (i.Style.StartsWith("GUIText") ? $"{i.Style} \"{i.Text}\"" : i.ToString())));
			if (screen == lastScreen) return;
			lastScreen = screen;
			Print("screen:" + (screen.Length == 0 ? " (empty)" : "\n" + screen));
		}
	}
}
