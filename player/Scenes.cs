// Stands in for the unwritten scene files: each builder creates the objects that the scripts find by
// name, tag or type or hold in fields, with the inspector values that their code needs. Missing art
// is a blank placeholder named after its field.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.Scenes["Splash"] = Splash;
		Engine.Scenes["Shell"] = Shell;
		Engine.Scenes["Main_Menu"] = MainMenu;
		Engine.Scenes["Load_Main_Menu"] = LoadMainMenu;
		RegisterGame();
	}

	static partial void RegisterGame();

	// Sets every empty texture and clip field of a component to a blank placeholder named after the field.
	static T Art<T>(T component) where T : Component
	{
		foreach (var f in component.GetType().GetFields())
		{
			if (f.GetValue(component) != null) continue;
			if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
				f.SetValue(component, new Texture2D(1, 1) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(component, AudioClip.Create(f.Name, 44100, 1, 44100, false, false));
		}
		return component;
	}

	static GUISkin Skin(params string[] styles)
	{
		return new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
	}

	static GameObject Button(string name, Vector3 position)
	{
		var button = new GameObject(name);
		button.transform.position = position;
		button.AddComponent<Renderer>();
		button.AddComponent<SphereCollider>().radius = 0.5f;
		return button;
	}

	static void Splash()
	{
		var skip = new GameObject("Splash").AddComponent<Skip_Splashscreen>();
		skip.duration = 3;
		skip.next_scene = "Shell";
	}

	// UI_Shell loads Main_Menu additively after 4 s; KillSplashScreens destroys it with its splash child.
	static void Shell()
	{
		var shell = new GameObject("Shell");
		shell.AddComponent<UI_Shell>();
		var splash = new GameObject("Splash_Screen");
		splash.transform.parent = shell.transform;
		splash.AddComponent<GUITexture>();
		Art(splash.AddComponent<UI_Splash_Screens>());
	}

	// Seen from the camera at rest, (0, 0, -4) looking along +z (fov 60, 800 x 600), the buttons are at
	// the screen points button_1 (400, 456), button_2 (192, 300), button_3 (608, 300), button_4
	// (400, 144), each on the side of its station; the back button is at (100, 500) seen from the
	// online station.
	static void MainMenu()
	{
		var menus = Art(new GameObject("UI_Menus").AddComponent<UI_Menus>());
		menus.csrSkin = Skin("Arial_White_12", "Body_Text_Blue", "Body_Text_Gray", "Button_Cancel",
			"Button_Cancel_Disabled", "Button_Confirm", "Button_Confirm_Disabled", "HK_Menu_Title_Left",
			"Headline_1", "Invisible_Button", "Side_Button_Left", "Side_Button_Right", "Stats_1", "Subhead_1",
			"Techno_1", "Technoid_14_Blue", "Technoid_14_Blue_Left", "Technoid_14_Gray",
			"Technoid_14_Gray_Centered", "Technoid_Button_Style");

		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -4);
		camera.AddComponent<Camera>();
		Art(camera.AddComponent<UI_Menu_Camera>());
		// The orbit rests at the camera's start and turns at most 10 degrees, so the buttons stay in reach.
		var orbit = camera.AddComponent<UI_MouseOrbit>();
		orbit.target = new GameObject("Orbit_Target").transform;
		orbit.distance = 4;
		orbit.xMinLimit = orbit.yMinLimit = -10;
		orbit.xMaxLimit = 10;

		Button("button_1", new Vector3(0, 1.2f, 0));
		Button("button_2", new Vector3(-1.6f, 0, 0));
		Button("button_3", new Vector3(1.6f, 0, 0));
		Button("button_4", new Vector3(0, -1.2f, 0));
		Art(Button("button_back", new Vector3(7.69f, 1.54f, -5.75f)).AddComponent<UI_Back_Button>());

		var sfx = new GameObject("UI_AudioController");
		sfx.AddComponent<AudioSource>();
		Art(sfx.AddComponent<UI_AudioController>());

		var music = new GameObject("AudioController_Menu");
		var menu_music = Art(music.AddComponent<AudioController_Menu>());
		menu_music._AudioSource = music.AddComponent<AudioSource>();
		menu_music.bars = new GameObject[6];
		for (int i = 0; i < 6; i++)
			menu_music.bars[i] = new GameObject("bar_" + (i + 1));

		new GameObject("__Player_Profile").AddComponent<Player_Profile>();
	}

	static void LoadMainMenu()
	{
		var load = Art(new GameObject("UI_Load_Main_Menu").AddComponent<UI_Load_Main_Menu>());
		load.csrSkin = Skin("Headline_1", "Subhead_1");
	}
}
