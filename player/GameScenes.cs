// Stands in for the scene files of the new-game path: Load_New_Game and the scenes that it adds one
// by one, each released by the Awake of its one loader-stage script (Hypnotic, Hypnotic_Wall,
// Audio_Samples, GameEngine). Prefabs are inactive templates; a prefab field of a script is filled
// from the template of the same name (the shared effects) or set where it is made.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static GUISkin csr;
	static readonly Dictionary<string, GameObject> fx = new Dictionary<string, GameObject>();
	static readonly List<GameObject> templates = new List<GameObject>();

	static partial void RegisterGame()
	{
		Engine.Scenes["Load_New_Game"] = LoadNewGame;
		Engine.Scenes["Arena_Floors_1"] = () => Add<Hypnotic>(Obj("Arena_Floor"), "", h =>
		{
			h.Floor_Material = new Material { name = "Floor_Material" };
			h.floor_textures_A = Enumerable.Range(1, 24).Select(i => (Texture)new Texture2D(1, 1) { name = "floor_" + i }).ToArray();
		});
		Engine.Scenes["Arena_Walls_1"] = ArenaWalls;
		Engine.Scenes["Arena_Audio_1"] = () => Add<Audio_Samples>(Obj("Audio_Samples"), "", s =>
		{
			s.heartbeat_interval = 0.4445f;
			s.track = Clips("track_", Audio_Samples.num_tracks);
			s.breaks = Clips("break_", Audio_Samples.num_breaks);
		});
		Engine.Scenes["New_Game"] = NewGame;
		Engine.Order[typeof(AudioController)] = 1;
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	// Adds a component as the inspector sets it: blank art, the named prefab and skin fields, then `set`.
	static T Add<T>(GameObject go, string fields = "", Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		if (c is MonoBehaviour) Art(c);
		foreach (var f in fields.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			var field = typeof(T).GetField(f);
			field.SetValue(c, field.FieldType == typeof(GUISkin) ? csr : fx[f]);
		}
		set?.Invoke(c);
		return c;
	}

	static GameObject Lit(GameObject go) { go.AddComponent<Renderer>(); return go; }

	static GameObject Ball(GameObject go, float radius, bool trigger = false)
	{
		var s = go.AddComponent<SphereCollider>();
		s.radius = radius;
		s.isTrigger = trigger;
		return go;
	}

	static GameObject Template(string name, string tag = null)
	{
		var go = Obj(name, null, tag);
		templates.Add(go);
		return go;
	}

	// A template with a renderer and one script, kept under the names of the fields that hold it.
	static GameObject Fx<T>(string keys, string name, string fields = "") where T : Component
	{
		var go = Lit(Template(name));
		Add<T>(go, fields);
		foreach (var k in keys.Split(' ')) fx[k] = go;
		return go;
	}

	static AudioClip[] Clips(string prefix, int n) =>
		Enumerable.Range(1, n).Select(i => AudioClip.Create(prefix + i, 44100 * 8, 1, 44100, false, false)).ToArray();

	static GUISkin GameSkin() => csr = Skin("Headline_1", "Subhead_1", "Subhead_2", "Headline_Number", "Stats_1",
		"Tutorial_1", "Tutorial_2", "Button_Confirm", "Button_Cancel", "Button_Replay");

	// The loading screen; its audio plays the countdown.
	static void LoadNewGame()
	{
		GameSkin();
		var go = Obj("UI_Load_New_Game");
		Add<AudioSource>(go).clip = AudioClip.Create("countdown", 44100 * 3, 1, 44100, false, false);
		Add<UI_Load_New_Game>(go, "csrSkin");
	}

	// The wall display, and four arena_wall triggers whose spheres meet the arena edge at x or y = ±100.
	static void ArenaWalls()
	{
		Add<Hypnotic_Wall>(Lit(Obj("Arena_Walls")), "", w => w.renderer.sharedMaterial = w.Wall_Material = new Material { name = "Wall_Material" });
		foreach (var (x, y) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
			Ball(Obj("Arena_Wall", null, "arena_wall", 1100 * x, 1100 * y), 1000, true);
	}

	static void NewGame()
	{
		GameSkin();
		fx.Clear();
		templates.Clear();

		var rig = Obj("Follow_Rig");
		var cam = Obj("Main Camera", rig, "MainCamera", 0, 0, GameEngine.camera_depth);
		Add<Camera>(cam);
		Add<FX_Camera>(cam);
		var music = Obj("AudioController");
		var source = Add<AudioSource>(music);
		Add<AudioController>(music, "", a =>
		{
			(a._AudioSource, a.enabled) = (source, false);
			a.intro = AudioClip.Create("intro", 44100 * 8, 1, 44100, false, false); // outlasts IntroSequence's 7.112 s wait
		});
		var nav = Obj("Audio_Ship_Nav");
		Add<AudioSource>(nav);
		Add<Audio_Ship_Nav>(nav);
		Add<Entity_Manager>(Obj("Entity_Manager"));
		Add<Synesthetic_Controller>(Obj("Synesthetic_Controller"), "", s => { s._AudioSource = source; s._Camera = cam.camera; });
		Add<UI_Tutorials>(Obj("UI_Tutorials"), "csrSkin");
		Lit(Obj("Waypoint_Marker")).renderer.enabled = false;
		var bar = Obj("Progress_Bar_Group");
		Add<Progress_Bar_Follow>(bar);
		Add<Progress_Bar>(Obj("Progress_Bar", bar), "", p => p._parent = bar);

		Effects();
		var pause = Template("UI_Pause");
		fx["UI_Pause_Menu"] = pause;
		var arcade = Controller<Desktop_Controller_Arcade>("Game_Controller_1");
		var ds = Controller<Desktop_Controller_DS>("Game_Controller_2");
		Add<UI_Pause>(pause, "csrSkin", p => { p.Game_Controller_1 = p.Game_Controller_3 = arcade; p.Game_Controller_2 = ds; });

		Add<GameEngine>(Obj("GameEngine"), "Explosion Blast_Radius HL_initializing", g =>
		{
			g.Game_Controller_1 = arcade;
			g.Game_Controller_2 = ds;
			Add<UI_HUD>(g.UI = Template("UI_Game_Menus"), "csrSkin");
			g.Player_Ship_BASIC = Ship("Player_Ship_BASIC");
			g.Player_Ship_DS = Ship("Player_Ship_DS");
			g.Player_Ship_ADV = Ship("Player_Ship_ADV");
			g.Player_Ghost_Ship_BASIC = Ghost("Player_Ghost_Ship_BASIC");
			g.Player_Ghost_Ship_DS = Ghost("Player_Ghost_Ship_DS");
			g.Player_Ghost_Ship_ADV = Ghost("Player_Ghost_Ship_ADV");
			Enemies(g);
			Level(g);
			g.Waypoint_UI = Obj("Waypoint_UI");
		});
		foreach (var t in templates) Engine.Prefab(t);
	}

	// The effects that many prefab fields share, by field name.
	static void Effects()
	{
		Fx<Explosion>("Explosion explosion enemy_explosion enemy_hit", "Explosion");
		Fx<Explosion_Slow>("enemy_explosion_2 grow_explosion", "Explosion_Slow");
		Fx<Blast_Radius>("Blast_Radius", "Blast_Radius");
		Fx<Spawn_Marker>("Spawn_Marker", "Spawn_Marker");
		Fx<UI_Blinking_HL>("HL_initializing", "HL_initializing");
		Fx<UI_Death_Icons>("death_icons", "UI_Death_Icons").tag = "death_icon";
		Ball(Fx<Enemy_Pickup>("Enemy_Pickup", "Enemy_Pickup", "enemy_explosion"), 1.5f, true);
		for (int i = 1; i <= 3; i++)
		{
			var b = Ball(Fx<BulletControl>("bullet_" + i, "Bullet_" + i), 0.5f);
			b.tag = "bullet";
			Add<Rigidbody>(b).mass = 0.01f;
		}
	}

	// The HUD controller with the HUD it finds by name: GUITexts and the lives icon.
	static GameObject Controller<T>(string name) where T : MonoBehaviour
	{
		var root = Template(name);
		Add<T>(root, "UI_Pause_Menu");
		foreach (var t in "score highscore bullet_time countdown objective shield_percent achievement achievement_name fps msg".Split(' '))
			Add<GUIText>(Obj(t, root));
		Obj("achievement_bg", root);
		Add<GUITexture>(Obj("Player_Lives", root));
		return root;
	}

	// The ship: the model carries the controller, body, collider, sound, shield, muzzle flash and thrust effect.
	static GameObject Ship(string name)
	{
		var root = Template(name);
		var model = Ball(Lit(Obj("Player_Ship_Model", root, "player_ship")), 1.5f);
		var body = Add<Rigidbody>(model);
		(body.mass, body.drag, body.angularDrag) = (0.05f, 0.8f, 8);
		Add<AudioSource>(model);
		Add<Ship_FX>(Lit(Obj("Ship_FX", model)));
		Add<Ship_Controller>(model, "bullet_1 bullet_2 bullet_3 explosion death_icons", s =>
		{
			s._parentObject = root;
			s.Ship_Shield = Lit(Obj("Ship_Shield", model));
			s.Muzzle_Flash = Lit(Obj("Muzzle_Flash", model));
		});
		return root;
	}

	static GameObject Ghost(string name)
	{
		var root = Template(name);
		var model = Lit(Obj("Player_Ship_Ghost_Model", root));
		Add<Rigidbody>(model);
		Add<Ship_Spawn>(root, "", s => s.shipModel = model);
		return root;
	}

	// An enemy: its script, a solid sphere for bullets and rams (none for tracers) and a larger
	// trigger for near passes and shield rams; the tags that chain explosions get ExplodeInvoker.
	// A bullet moves 4.8 a physics step, so a sphere of 2.5 or more cannot be stepped over.
	static GameObject Enemy<T>(string name, string tag, string fields, Action<T> set = null, float solid = 2.5f, float near = 4, bool body = false) where T : Component
	{
		var go = Lit(Template(name, tag));
		if (solid > 0) Ball(go, solid);
		Ball(go, near, true);
		if (body) Add<Rigidbody>(go);
		if (tag == "enemy" || tag == "enemy_fighter") Add<ExplodeInvoker>(go);
		Add(go, fields, set);
		return go;
	}

	static void Enemies(GameEngine g)
	{
		Ball(Fx<Enemy_AI_Debris>("Enemy_Debris", "Enemy_Debris", "enemy_explosion"), 1).tag = "debris";
		g.Spawn_Ring_Marker = Fx<Spawn_Ring_Marker>("Spawn_Ring_Marker", "Spawn_Ring_Marker");
		const string chase = "enemy_explosion enemy_explosion_2 Blast_Radius Enemy_Debris Enemy_Pickup";
		string[] kinds = { "diamond", "cross", "tri" };
		var drones = kinds.Select((k, i) => Enemy<Enemy_AI_Chase>("Enemy_Drone_" + (i + 1), "enemy", chase + " Spawn_Marker", e => e.enemy_type = k)).ToArray();
		(g.Enemy_Drone_1, g.Enemy_Drone_2, g.Enemy_Drone_3) = (drones[0], drones[1], drones[2]);
		g.Enemy_Special_1 = Enemy<Enemy_AI_Trapazoid>("Enemy_Special_1", "enemy", chase + " Spawn_Marker", e => e.Child = drones[2], body: true);
		g.Enemy_Special_2 = Enemy<Enemy_AI_Square>("Enemy_Special_2", "enemy", chase);
		g.Enemy_Special_3 = Enemy<Enemy_AI_Hypercube>("Enemy_Special_3", "enemy", "enemy_hit enemy_explosion Blast_Radius Enemy_Debris Enemy_Pickup Spawn_Marker");
		// Only the asteroid with 3 children drifts at drift_speed_A; its children split no further.
		var rock = Enemy<Enemy_AI_Asteroid>("Enemy_Asteroid_Child", "enemy", chase, null, 1.5f, 3, true);
		g.Enemy_Asteroid = Enemy<Enemy_AI_Asteroid>("Enemy_Asteroid", "enemy", chase, e => (e.num_children, e.Child) = (3, rock), body: true);
		g.Enemy_Fighter_1 = Enemy<Enemy_AI_Fighter>("Enemy_Fighter_1", "enemy_fighter", chase);
		g.Enemy_Fighter_2 = Enemy<Enemy_AI_Fighter_Advanced>("Enemy_Fighter_2", "enemy_fighter", chase);
		g.Enemy_Swarm_1 = Enemy<Enemy_AI_Swarm>("Enemy_Swarm_1", "enemy_swarm", "enemy_explosion Enemy_Pickup");
		g.Enemy_Swarm_2 = Enemy<Enemy_AI_Swarm>("Enemy_Swarm_2", "enemy_swarm", "enemy_explosion Enemy_Pickup");
		// Tracers are triggers only; Enemy_AI_Tracer tells X from Y by the object's name.
		g.Enemy_Tracer_1X = Enemy<Enemy_AI_Tracer>("Enemy_Tracer_X", "tracer", "enemy_explosion Enemy_Pickup", e => e.trace_direction = "x", 0, 2.5f);
		g.Enemy_Tracer_1Y = Enemy<Enemy_AI_Tracer>("Enemy_Tracer_Y", "tracer", "enemy_explosion Enemy_Pickup", e => e.trace_direction = "y", 0, 2.5f);
		g.Enemy_Tracer_2 = Enemy<Enemy_AI_Smart_Tracer>("Enemy_Tracer_2", "tracer", "enemy_explosion Enemy_Pickup", null, 0, 2.5f);
	}

	// The level: shield generators on a pivot, the core's shield with its orb ring, the core under a
	// parent with its gravity trigger and sparks, the defence gates and the exit.
	static void Level(GameEngine g)
	{
		var gens = Enumerable.Range(1, 4).Select(i =>
		{
			var pivot = Template("Shield_Generator_" + i, "shield_generator");
			var arrow = Lit(Obj("Waypoint_Indicator", pivot, "waypoint_indicator", 40));
			// An enemy (its Start skips itself among the enemies; a ram costs the ship); blasts find its ExplodeInvoker.
			var gen = Ball(Ball(Lit(Obj("Shield_Generator", pivot, "enemy", 40)), 4), 15, true);
			Add<ExplodeInvoker>(gen);
			Add<Shield_Generator>(gen, "enemy_hit enemy_explosion Blast_Radius", s => s.Waypoint_Indicator = arrow);
			return pivot;
		}).ToArray();
		(g.Shield_Generator_1, g.Shield_Generator_2, g.Shield_Generator_3, g.Shield_Generator_4) = (gens[0], gens[1], gens[2], gens[3]);

		g.Data_Core_Shield = Template("Data_Core_Shield");
		var shield = Ball(Lit(Obj("Data_Shield", g.Data_Core_Shield, null, 0, 0, 150)), 10);
		Add<Enemy_AI_Data_Shield>(shield, "Blast_Radius", s => s._parent = g.Data_Core_Shield);
		var ring = Obj("Gravity_Orb_Radius", g.Data_Core_Shield, null, 0, 0, 150);
		// The orbs set themselves to z -100 when enabled; the ring's hover depth brings them back to the play plane.
		Add<Gravity_Orb_Radius>(ring, "", r => r.hover_depth = 100);
		for (int i = 0; i < 4; i++)
			Add<Enemy_AI_Gravity_Orb>(Ball(Lit(Obj("Gravity_Orb", ring, "gravity_orb", 14 * Mathf.Cos(i * Mathf.PI / 2), 14 * Mathf.Sin(i * Mathf.PI / 2))), 2),
				"enemy_hit enemy_explosion grow_explosion");

		g.Data_Core = Template("Data_Core");
		var cube = Ball(Lit(Obj("Gravity_Cube", g.Data_Core)), 5);
		var sparks = Lit(Obj("Enemy_Hit", cube));
		Add<Explosion_Sparks>(sparks);
		Add<Enemy_AI_Gravity_Cube>(cube, "enemy_explosion", c => c.enemy_hit = sparks);
		Add<Enemy_AI_Gravity_Cube_Surface>(Ball(Obj("Gravity_Cube_Surface", cube), 25, true), "enemy_explosion");

		var gates = new[] { 2, 4, 8 }.Select(n =>
		{
			var defense = Template("Data_Core_Defense_" + n);
			for (int i = 0; i < n; i++)
			{
				var gate = Ball(Ball(Lit(Obj("Defense_Gate", defense, "enemy_defense", 10 * Mathf.Cos(i * 2 * Mathf.PI / n), 10 * Mathf.Sin(i * 2 * Mathf.PI / n))), 1.5f), 3, true);
				Add<AudioSource>(gate);
				Add<Enemy_AI_Static>(gate, "enemy_hit enemy_explosion");
			}
			return defense;
		}).ToArray();
		(g.Data_Core_Defense_2, g.Data_Core_Defense_4, g.Data_Core_Defense_8) = (gates[0], gates[1], gates[2]);

		g.Data_Core_Exit = Ball(Template("Data_Core_Exit"), 5, true);
		Add<Exit_Trigger>(g.Data_Core_Exit);
		Add<Data_Core_Exit_Rings>(Lit(Obj("Data_Core_Exit_Rings", g.Data_Core_Exit)));
	}
}
