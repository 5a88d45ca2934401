/*
 * Pause screen drawn with the immediate-mode GUI, scaled to an 800-pixel-wide reference layout.
 * Update waits 15 frames, then loads saved sensitivities and turns on double-tap resume. Resuming
 * saves settings, spawns the controller prefab picked by GameEngine.controller_type, tells the
 * player ship to reload its settings, restores normal time and destroys the menu. Exiting drops
 * the player profile object and loads the main menu scene.
 */
using System;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class UI_Pause : MonoBehaviour {
	[NonSerialized]
	public static UI_Pause menu;
	
	public GUISkin csrSkin;

	[NonSerialized]
	public float gui_ratio;
	
	[NonSerialized]
	public float screen_w;
	
	[NonSerialized]
	public float screen_h;
	
	[NonSerialized]
	public Vector3 gui_scale = Vector3.zero;
	
	/// <summary>
	/// These layout defaults are overwritten in Awake.
	/// </summary>
	[NonSerialized]
	public int layout_left = 50;
	
	[NonSerialized]
	public int headline_height = 260;
	
	[NonSerialized]
	public int stats_height = 50;
	
	public Texture2D black_bg_2;
	
	/// <summary>
	/// Flag plus frame counter that delay the settings load until 15 Update calls have passed.
	/// </summary>
	private int settings_checked = 0;
	private int settings_wait_frames = 0;
	
	private int doubletap_enabled = 0;
	
	private int pause_menu_screen = 0;
	
	//HARDWARE CONTROLLERS
	[NonSerialized]
	public static int controller_type = 2;
	public GameObject Game_Controller_1;
	public GameObject Game_Controller_2;
	public GameObject Game_Controller_3;
	private GameObject newController;
	
	//CONTROLLER SETTINGS
	private float accel_sensitivity = 3.0f;
	private float accel_sensitivity2 = 3.0f;
	private float rotation_sensitivity = 3.0f;
	private float aim_sensitivity = 0.25f;
	
	/// <summary>
	/// Once set to 1, later saves skip spawning a controller and writing prefs for this menu
	/// instance.
	/// </summary>
	private int saved = 0;
		
	//SHIP MODELS
	private GameObject newShipModel;
	
	public void Awake() {
		if (!menu) menu = (UI_Pause) FindObjectOfType(typeof(UI_Pause));
		
		print("init" + name);
		
		//update layout
		screen_w=Screen.width;
		screen_h=Screen.height;
		
		// Scale relative to an 800-pixel width; a 1600-pixel screen gives 2.
		gui_ratio=screen_w/800;
		gui_scale = new Vector3(gui_ratio,gui_ratio,1);
		
		layout_left=0;
		// Headline starts 45% down the screen, e.g. 216 on a 480-pixel-high screen.
		headline_height=(int) (screen_h * 0.45f);
		stats_height=80;
	}
	
	public void OnApplicationQuit() {
		menu=null;
	}
	
	public void Update() {
		//doubletap pause if enabled
		if (doubletap_enabled == 1 && Input.touchCount == 1)
			if (Input.GetTouch(0).tapCount == 2)
				ResumeGame();
		
		if (settings_checked == 0) {
			settings_wait_frames++;
			if (settings_wait_frames >= 15) {
				settings_checked = 1;
				
				// Settings must be loaded before double-tap is enabled so a resume never saves the
				// hard-coded defaults over saved values.
				CheckPlayerSettings();
				
				doubletap_enabled = 1;
			}
		}
	}
	
	public void ResumeGame() {
		// Cleared first so a second double tap in the same frame cannot start another resume.
		doubletap_enabled = 0;
		AudioController.instance.ResumeMusic();
		SavePlayerSettings();
		newShipModel=GameObject.FindWithTag("player_ship");
		if (newShipModel)
			newShipModel.SendMessage("GetPlayerSettings");
		
		// Time must be restored here because the menu is destroyed right after and nothing else in
		// this class resets it.
		Time.timeScale = 1;
		Destroy(gameObject);
	}
	
	public void ExitGame() {
		// Only a loaded profile is torn down; its flag is reset so a fresh profile can be loaded
		// from the main menu.
		if (Player_Profile.profile_loaded == 1) {
			Player_Profile.profile_loaded=0;
			GameObject player_profile;
			player_profile=GameObject.Find("__Player_Profile");
			Destroy(player_profile);
		}
		
		Time.timeScale = 1;
		Application.LoadLevel("Load_Main_Menu");
	}
	
	public void CheckPlayerSettings() {
		//CONTROLLER TYPE
		controller_type = GameEngine.controller_type;
		
		//CONTROLLER SENSITIVITY
		float accel = PlayerPrefs.GetFloat("accel_sensitivity");
		float rotate = PlayerPrefs.GetFloat("rotation_sensitivity");		
		float aim = PlayerPrefs.GetFloat("aim_sensitivity");
		
		// PlayerPrefs.GetFloat returns 0 for a missing key, so 0 means keep the defaults; both
		// accel copies take the saved value.
		if (accel != 0) {
			accel_sensitivity = accel;
			accel_sensitivity2 = accel;
		}
		
		if (rotate != 0) rotation_sensitivity = rotate;
		if (aim != 0) aim_sensitivity = aim;
		
		Debug.Log("PREVIOUS SETTINGS / A: " + accel_sensitivity + " R: " + rotation_sensitivity + " AIM: " + aim_sensitivity);
	}
	
	public void SavePlayerSettings() {
		if (saved == 0) {
			// An unknown controller type spawns nothing and writes no prefs, yet saved is still
			// set to 1 below.
			switch (GameEngine.controller_type) {
				case 1: //Accelerometer = default
					newController=(GameObject) Instantiate(Game_Controller_1, Vector3.zero, Quaternion.identity);
					
					PlayerPrefs.SetFloat("accel_sensitivity", accel_sensitivity);
					break;
				
				case 2: //Tilt
					newController=(GameObject) Instantiate(Game_Controller_2, Vector3.zero, Quaternion.identity);
				
					PlayerPrefs.SetFloat("accel_sensitivity", accel_sensitivity);
					break;
				
				case 3: //Analog Dual-Stick
					newController=(GameObject) Instantiate(Game_Controller_3, Vector3.zero, Quaternion.identity);
				
					// The dual-stick controller is the only type that stores rotation and aim
					// sensitivity as well.
					PlayerPrefs.SetFloat("accel_sensitivity", accel_sensitivity2);
					PlayerPrefs.SetFloat("rotation_sensitivity", rotation_sensitivity);
					PlayerPrefs.SetFloat("aim_sensitivity", aim_sensitivity);
					break;
			}
		}
		
		saved=1;
		
		Debug.Log("SAVING SETTINGS / A: " + PlayerPrefs.GetFloat("accel_sensitivity") + " R: " + PlayerPrefs.GetFloat("rotation_sensitivity") + " AIM: " + PlayerPrefs.GetFloat("aim_sensitivity"));
	}
	
	public void OnGUI() {
		if (csrSkin) GUI.skin = csrSkin;
			else Debug.Log("StartMenuGUI: GUI Skin object missing!");
		
		//DRAW BACKGROUND IMAGE
		GUI.Label(new Rect(0, -3, 1024, 1024), black_bg_2); 
		
		//HEADLINE
		GUI.Label(new Rect (layout_left, headline_height, 500 * gui_ratio, 78), "/paused","Headline_1");
		
		//SUB-HEADLINE
		GUI.Label(new Rect (layout_left, headline_height + 78, 300 * gui_ratio, 28), "/score_" + GameEngine.score,"Subhead_1");

		//CANCEL BUTTON
		if (GUI.Button(new Rect(screen_w - 50 - 128 * 2,screen_h-100,128,64),"","Button_Cancel")) 
			ExitGame();
		
		//CONFIRM BUTTON
		if (GUI.Button(new Rect(screen_w-50-128,screen_h-100,128,64),"","Button_Confirm")) 
			ResumeGame();
	}
}
