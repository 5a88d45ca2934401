/*
 * Runs the new-game loading screen as a small state machine held in the static HUD_state: select
 * (or tutorial on a first run), loading, countdown and ready. Start chooses the first state and,
 * outside the tutorial, schedules an auto-start three seconds later. Update then loads the arena
 * scenes additively, one per step, gated by load_game_continue and indexed by load_game_progress.
 * After the last step a three-second countdown runs, and Ready hands over to the audio, effect and
 * camera objects. OnGUI only draws the current state.
 */
using UnityEngine;
[System.Serializable]
[ExecuteInEditMode]
public class UI_Load_New_Game : MonoBehaviour {

	public static UI_Load_New_Game instance;
	
	public GUISkin csrSkin;
	public float gui_ratio;
	public float screen_w;
	public float screen_h;
	public Vector3 gui_scale = Vector3.zero;
	int layout_left = 50;
	int headline_height = 260;
	int countdown;
	float start_time;
	float timeout;
	float auto_timeout = 10000;
	float auto_timeout_remaining = 10000;
	float time_remaining;
	int controller_mode;
	int tutorial_screen = 1;
	string player_name = "";
	string player_ranking = "";
	
	public Texture2D console_window_bg;
	public Texture2D terminal_bottom;
	public Texture2D terminal_top;
	public Texture2D loading_bg;
	public Texture2D start_game;
	public Texture2D tutorial_bg;
	public Texture2D black_bg;
	
	public Texture2D tutorial_1;
	public Texture2D tutorial_2;
	public Texture2D tutorial_3;
	public Texture2D tutorial_4;
	public Texture2D tutorial_5;
	public Texture2D tutorial_6;
	public Texture2D tutorial_7;
	public Texture2D tutorial_8;
	public Texture2D tutorial_9;
	public Texture2D tutorial_10;
	public Texture2D tutorial_11;
	public Texture2D warning_icon;
	
	int tutorial_complete;
	
	string player_UDID = "";
	
	/// <summary>
	/// Separate from the HUD_state field on UI_HUD_Level_Scan despite the shared name; being public
	/// and static, other code can read or set it.
	/// </summary>
	public static string HUD_state = "select";
	public GameObject Audio_Controller;
	
	int load_game_start = 0;
	/// <summary>
	/// A step runs only while load_game_continue is 0 and sets it to 1 as it starts; this class
	/// advances load_game_progress and clears the flag itself only when the audio step is skipped.
	/// </summary>
	public static int load_game_progress = 0;
	public static int load_game_continue = 0;
	string loading_info = "connecting...";
	
	 public void Awake () {
	 useGUILayout = false;
	 if (!instance)instance = (UI_Load_New_Game)FindObjectOfType(typeof(UI_Load_New_Game));
		
		screen_w = Screen.width;
		screen_h = Screen.height;
		// Layout scales from an 800-pixel reference width, e.g. a 1024-wide screen gives 1.28, and
		// the headline sits at 45% of screen height.
		gui_ratio = screen_w/800;
		gui_scale = new Vector3(gui_ratio,gui_ratio,1.0f);
		layout_left = 0;
		headline_height = (int)(screen_h*0.45f);
	}
	
	public void OnApplicationQuit () {
   instance = null;
 }
	
	public void Start () {
	// PlayerPrefs.GetInt returns 0 when the key was never saved.
	controller_mode = PlayerPrefs.GetInt("controller_mode");
	
	// Without a profile object the labels fall back to placeholder text.
	if(Player_Profile.instance){
	player_name = Player_Profile.player_name;
	player_ranking = Player_Profile.player_ranking;
	} else {
	player_name = "player";
	player_ranking = "ranking";
	}
	
	load_game_start = 0;
	load_game_progress = 0;
	load_game_continue = 0;
	loading_info = "connecting...";
	
	
// Only a stored first_run of 1 selects the tutorial, where the auto-start never fires; Main sets
// the key back to 0.
if(PlayerPrefs.GetInt("first_run") == 1){
HUD_state = "tutorial";

} else {
// E.g. a Start at 2.0 seconds gives an auto-start at 5.0.
auto_timeout = Time.time + 3;
auto_timeout_remaining = Time.time + 3;
HUD_state = "select";
}
	
	}
	
	public void Update () {
	if(load_game_start == 1){
	// Checked on every Update while loading; once the object is destroyed the reference compares
	// as null and this is skipped.
	if(Audio_Controller){ 
	Destroy(Audio_Controller); 
	}
	if(load_game_continue == 0){
	load_game_continue = 1;

	// Each case runs in a single Update, and the flag set just above blocks the next step until it
	// is cleared.
	switch (load_game_progress){
	case 0:
		Application.LoadLevelAdditive("Arena_Floors_1");
		loading_info = "loading_environment...";
	break;
	case 1:
		Application.LoadLevelAdditive("Arena_Walls_1");
		loading_info = "rasterizing...";
	break;
	case 2:
		// With device music enabled the audio scene is skipped: progress moves to 3 and the flag
		// is cleared, so the next Update loads New_Game.
		if(Player_Profile.ipod_music_enabled == 0){
		Application.LoadLevelAdditive("Arena_Audio_1");
		loading_info = "loading_audio...";
		} else {
		load_game_progress = load_game_progress + 1;
		load_game_continue = 0;
		}
	break;
	case 3:
		Application.LoadLevelAdditive("New_Game");
		loading_info = "rendering...";
	break;
	case 4:
		HUD_state = "countdown";
		FX_Camera.display.Move_Camera( "objectives" );
		loading_info = "scanning_networks...";
					
			audio.Play();
			start_time = Time.time;
			// time_remaining counts down from 3, e.g. 1.4 seconds after start it shows
			// Mathf.Round(1.6) = 2.
			timeout = start_time+3.0f;
			countdown = 1;
	break;
	
	
	}
			
	}
	}
	
		// countdown is set to 0 before Ready, so Ready runs once; with progress then at 4, the
		// auto-start branch below stays idle.
		if(countdown == 1){
			if(load_game_progress == 4){
			if(Time.time >= timeout){
			
			countdown = 0;
			Ready();

				} else {
				time_remaining = Mathf.Round(3 - ( Time.time - start_time));
				}
			}
		}
		
		if(countdown == 0){
			if(load_game_progress == 0){
				if(HUD_state != "tutorial"){
			// The auto-start can fire only before any loading step, while progress is still 0.
			if(Time.time >= auto_timeout){
			HUD_state = "loading";
			load_game_start = 1;

			} else {
				// Counts down to the auto-start, three seconds after Start.
				auto_timeout_remaining = Mathf.Round(auto_timeout - Time.time);
				}
				}
			}
		}
	

	}
	
	
	
	public void OnGUI() {
		if (csrSkin) {
			GUI.skin = csrSkin;
		} else {
			Debug.Log("StartMenuGUI: GUI Skin object missing!");
		}
		
// Positions are already in screen pixels and widths already scaled by gui_ratio, so the matrix
// scales nothing again.
GUI.matrix = Matrix4x4.identity;
		
		if(HUD_state == "select"){
		GUI.Label(new Rect(0,-3,1024,1024), tutorial_bg);
		GUI.Label(new Rect(0,-3,1024,1024), black_bg);

		GUI.Label(new Rect(layout_left, headline_height, (480*gui_ratio), 78), "/cs_remix","Headline_1");
		GUI.Label(new Rect(layout_left, headline_height+78, (256*gui_ratio), 30), ".auto_start.in "+auto_timeout_remaining+" /", "Subhead_1");
		}
			
		if(HUD_state == "loading"){
		GUI.Label(new Rect(0,-3,1024,1024), tutorial_bg);
		GUI.Label(new Rect(0,-3,1024,1024), black_bg);
		
		// Random.Range with int bounds excludes the upper one, so each part is 0-255; the text is
		// rebuilt on every OnGUI call and so keeps changing.
		string random_address = (Random.Range(0, 256)+"."+Random.Range(0, 256)+"."+Random.Range(0, 256)+"."+Random.Range(0, 256));
	
		
		GUI.Label(new Rect(layout_left, headline_height, (450*gui_ratio), 78), "/loading","Headline_1");
		GUI.Label(new Rect(layout_left, headline_height+78, (500*gui_ratio), 30), loading_info+" /"+random_address, "Subhead_1");
		GUI.Label(new Rect(layout_left, headline_height+78+30, (300*gui_ratio), 30), player_name+"/ "+ player_ranking, "Subhead_1");
				
		}
		
		if(HUD_state == "countdown"){
		GUI.Label(new Rect(0,-3,1024,1024), black_bg);
		string random_address = (Random.Range(0, 256)+"."+Random.Range(0, 256)+"."+Random.Range(0, 256)+"."+Random.Range(0, 256));
		
		GUI.Label(new Rect(layout_left, headline_height, (200*gui_ratio), 78), "."+time_remaining+" /", "Headline_1");
		GUI.Label(new Rect(layout_left, headline_height+78, (500*gui_ratio), 30), loading_info+" /"+random_address, "Subhead_1");
		GUI.Label(new Rect(layout_left, headline_height+78+30, (500*gui_ratio), 30), player_name+"/ "+ player_ranking, "Subhead_1");
		

		}
		
		if(HUD_state == "ready"){
		GUI.Label(new Rect(0,-3,1024,1024), black_bg);
		GUI.Label(new Rect(layout_left, headline_height, (300*gui_ratio), 78), "/access","Headline_1");
		GUI.Label(new Rect(layout_left, headline_height+78, (256*gui_ratio), 30), "unathorized_access /", "Subhead_1");
		GUI.Label(new Rect(layout_left, headline_height+78+30, (300*gui_ratio), 30), "security_protocol_breeched /", "Subhead_1");
		

		}
		
	}
	
	public void KillLoading () {
	}
	
	/// <summary>
	/// Called from Update when the countdown ends: switches the screen to ready, enables
	/// AudioController.instance and starts its heartbeat, and enables both Hypnotic effects before
	/// moving the camera.
	/// </summary>
	public void Ready () {
	HUD_state = "ready";
			AudioController.instance.enabled = true;
			AudioController.instance.InitHeartbeat();
			Hypnotic.trance.enabled = true;
			Hypnotic_Wall.trance.enabled = true;
	FX_Camera.display.Move_Camera( "level_start" );
	}
	
	/// <summary>
	/// Stops this object's audio and destroys its own GameObject, ending the loader.
	/// </summary>
	public void KillLoader () {
	audio.Stop();
	if(gameObject){
	Destroy (gameObject);
	}
	}
	
		/// <summary>
		/// Clears first_run, so the next Start shows the select screen instead of the tutorial.
		/// </summary>
		public void Main () {
		PlayerPrefs.SetInt("first_run", 0);
}
}
