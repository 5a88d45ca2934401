/*
 * Tutorial popup that pauses the game and shows a title and description picked by a shared index.
 * The object destroys itself on Awake when the show_tutorial preference is 0. ShowTutorial sets
 * time to 0 and the static HUD_state to "tutorial"; OnGUI draws the panel while that state holds,
 * and its confirm button calls CloseTutorial, which clears the state and restores
 * GameEngine.game_speed. Main fills the text for entries 0 to 4.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Tutorials : MonoBehaviour {
	
	[NonSerialized]
	public static UI_Tutorials instance;
	
	public GUISkin csrSkin;

	[NonSerialized]
	public float gui_ratio;
	
	[NonSerialized]
	public float screen_w;
	
	[NonSerialized]
	public float screen_h;
	
	[NonSerialized]
	public Vector3 gui_scale = Vector3.zero;
	
	private int layout_left = 0;
	private int headline_height;
		
	public Texture2D tutorial_bg;
	
	[NonSerialized]
	public static string HUD_state = "";
	
	[NonSerialized]
	public static int tutorial_ID=0;
	
	private int tutorials_complete = 0;
	
	/// <summary>
	/// Six slots are allocated but Main fills only indices 0 to 4.
	/// </summary>
	public UnityScript.Lang.Array tutorial_titles=new UnityScript.Lang.Array(6);
	public UnityScript.Lang.Array tutorial_descs=new UnityScript.Lang.Array(6);
	
	public void Awake() {		
		// A missing key reads as 0, so tutorials are off unless the preference has been set;
		// Destroy is deferred, so the rest of Awake still runs.
		if (PlayerPrefs.GetInt("show_tutorial") == 0) {
			Destroy(gameObject);
		}
		
		useGUILayout = false;
		
		if (!instance) instance = (UI_Tutorials) FindObjectOfType(typeof(UI_Tutorials));	
		
		screen_w=Screen.width;
		screen_h=Screen.height;
		
		gui_ratio=screen_w/800;
		gui_scale = new Vector3(gui_ratio,gui_ratio,1);
		
		layout_left =0;
		headline_height = (int) (screen_h * 0.45f);
	}
	
	public void OnApplicationQuit() {
		instance=null;
	}

	public void OnGUI() {
		if (csrSkin) GUI.skin = csrSkin;
			else Debug.Log("StartMenuGUI: GUI Skin object missing!");
			
		if (HUD_state == "tutorial") {
			// Set every GUI pass so time stays frozen for as long as the panel is shown.
			Time.timeScale=0;
			// The 512x256 panel is centred, e.g. at (144,112) on an 800x480 screen; the text lines
			// sit 20 and 98 pixels below its top.
			GUI.Label(new Rect(screen_w*0.5f-256,screen_h*0.5f-128,512,256), tutorial_bg);
			GUI.Label(new Rect(screen_w*0.5f-256,screen_h*0.5f-128+20,462,78), "" + tutorial_titles[tutorial_ID],"Tutorial_1");
			GUI.Label(new Rect(screen_w*0.5f-256,screen_h*0.5f-128+20+78,462,24), "" + tutorial_descs[tutorial_ID],"Tutorial_2");
			
			if (GUI.Button(new Rect(screen_w*0.5f-256+364,screen_h*0.5f+54,128,64),"","Button_Confirm")) {
				// Confirming tutorial 2, the data.core entry, turns tutorials off for later
				// sessions.
				if (tutorial_ID == 2) PlayerPrefs.SetInt("show_tutorial", 0);
				CloseTutorial();
			}
		}
	}
	
	/// <summary>
	/// Freezes time immediately rather than waiting for the next OnGUI pass.
	/// </summary>
	public void ShowTutorial(int ID) {
		Time.timeScale=0;
		tutorial_ID=ID;
		HUD_state="tutorial";
	}
	
	public void CloseTutorial() {
		HUD_state="";
		Time.timeScale=GameEngine.game_speed;
	}
	
	public void Main() {
		tutorial_titles[0]="waypoints/";
		tutorial_titles[1]="objectives/";
		tutorial_titles[2]="data.core/";
		tutorial_titles[3]="shields/";
		tutorial_titles[4]="killstreaks/";
		
		tutorial_descs[0]="Follow the blue triangular waypoint markers to locate your primary objectives";
		tutorial_descs[1]="Destroy all shield.generators to unlock the Data.core - They do massive damage so don't hit them";
		tutorial_descs[2]="You only have 30 seconds to destroy the Data.core or it's game over";
		tutorial_descs[3]="Collect ghost.data to recharge your shields - You can manually activate the shields by entering bullet.time until your shields runs out";
		tutorial_descs[4]="Kill enemies and objectives to increase your firepower - One hit to your shields will reset your weapon and score multiplier";
	}
}
