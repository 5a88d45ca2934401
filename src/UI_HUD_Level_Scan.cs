/*
 * Draws the in-game HUD overlays with immediate-mode GUI, choosing what to show on each OnGUI pass
 * from the static strings HUD_state and network_state, which this class only reads. The
 * high-scores view switches between two pages. The first is a local stats page built from
 * Player_Profile values. The second is an online page that starts a web request through a
 * coroutine the first time it is drawn. Update only clears the timed GameEngine message. The
 * request coroutines report back through instance flags, resetting the called flag on error so the
 * page asks again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class UI_HUD_Level_Scan : MonoBehaviour {

	/// <summary>
	/// Awake sets this to the first instance found while it is still unset, and OnApplicationQuit
	/// clears it so the next Awake searches again.
	/// </summary>
	public static UI_HUD_Level_Scan in_game;
	
	public static GameEngine global = GameEngine.instance;
	
	/// <summary>
	/// Static, so all instances and other classes share one value; an empty string matches none of
	/// the HUD_state branches in OnGUI, leaving only the network overlay possible.
	/// </summary>
	public static string HUD_state = ""; // static var
	/// <summary>
	/// Only "connecting" is acted on, and it draws the connection overlay whatever HUD_state holds.
	/// </summary>
	public static string network_state = "";
	float accum = 0;
	int frames = 0;
	float timeleft = 0;
	/// <summary>
	/// Animation step for the connection icon, advanced once per OnGUI call and wrapped back to 0
	/// at 60.
	/// </summary>
	public static int network_counter;
	/// <summary>
	/// 1 is the local stats page and 2 the online leaders page; the side buttons wrap between them,
	/// and being static the chosen page persists between visits.
	/// </summary>
	public static int highscore_screen = 1;
	public Texture2D network_connect_1;
	public Texture2D network_connect_2;
	public Texture2D network_connect_3;
	public Texture2D network_connect_4;
	public GUISkin hgSkin;
	public Texture2D console_window_bg;
	public Texture2D black_bg;
	public Texture2D table_highscores_1;
	public Texture2D network_window_bg;
	public string high_score_data;
	int high_scores_loaded = 0;
	/// <summary>
	/// 0 until the leader request has been started for page 2; OnGUI sets it to 1 and GetLeaderData
	/// sets it back to 0 on error.
	/// </summary>
	int high_scores_called = 0;

	public string leader_data;
	int leader_data_loaded = 0;
	int leader_data_called = 0;
	

	public void Awake () {
	useGUILayout = false;
	if (!in_game)in_game = (UI_HUD_Level_Scan)FindObjectOfType(typeof(UI_HUD_Level_Scan));
	print ("init" + name);
	// disable multitouch here because it causes problems on iOS.
	Input.multiTouchEnabled = false;
	}
	
	public void OnApplicationQuit () {
   in_game = null;
 }

    public void Update() {
	// Once msg_timeout passes only the message text is blanked; msg_state is left at 1.
	if(GameEngine.msg_state == 1){
			if(Time.time >= GameEngine.msg_timeout){
			GameEngine.msg = "";
			}		
	}	
}
	
	
	public void OnGUI() {
		// Without a skin the default one stays in use and a warning is logged on every OnGUI call.
		if (hgSkin) {
			GUI.skin = hgSkin;
		} else {
			Debug.Log("StartMenuGUI: GUI Skin object missing!");
		}
		Debug.Log("HUD_state "+HUD_state);


if(HUD_state == "level_scan"){

	// Centred horizontally: the 300-pixel button starts 150 pixels left of the screen middle.
	if(GUI.Button(new Rect(Screen.width / 2 - 150, 220,300,40),"CLICK TO START","HK_Button_Style")){
	FX_Camera.display.Move_Camera( "game" );
	}
	
}
		
if(HUD_state == "high_scores_main_menu"){
GUI.Label(new Rect(-10,-10,512,512), black_bg);
	
	if(highscore_screen == 1){
		GUI.Label(new Rect(42.5f, 17.5f, 512, 512), table_highscores_1);
		GUI.Label(new Rect(50, 25,400,40), "PLAYER_STATS/HIGH_SCORES","Technoid_14_Gray");
			GUI.Label(new Rect(50, 45, 80, 20), "BEST SCORE", "Body_Text_Blue");
			GUI.Label(new Rect(50, 55, 80, 20), "KILLS", "Body_Text_Blue");
			GUI.Label(new Rect(50, 65, 80, 20), "DEATHS", "Body_Text_Blue");
			GUI.Label(new Rect(50, 75, 80, 20), "EFFICIENCY", "Body_Text_Blue");
			
			GUI.Label(new Rect(125, 45, 80, 20), ""+Player_Profile.player_highscore, "Body_Text_Gray");	
			GUI.Label(new Rect(125, 55, 80, 20), ""+Player_Profile.player_kills, "Body_Text_Gray");
			GUI.Label(new Rect(125, 65, 80, 20), ""+Player_Profile.player_deaths, "Body_Text_Gray");
			
			// The stats are stored as strings, so they must hold plain integers or int.Parse
			// throws a FormatException. Efficiency is kills over deaths, e.g. 12 kills and 5
			// deaths give 2.40; if either count is zero it shows 0.00.
			int p_kills = int.Parse(Player_Profile.player_kills);
			int p_deaths = int.Parse(Player_Profile.player_deaths);
			float efficiency;
			if(p_kills != 0 && p_deaths != 0){
				efficiency = (float)p_kills/p_deaths;
			} else {
				efficiency = 0;
			}
			GUI.Label(new Rect(125, 75, 80, 20), ""+efficiency.ToString("f2"), "Body_Text_Gray");
			
			GUI.Label(new Rect(250, 45, 80, 20), "SHOTS", "Body_Text_Blue");
			GUI.Label(new Rect(250, 55, 80, 20), "HITS", "Body_Text_Blue");
			GUI.Label(new Rect(250, 65, 80, 20), "ACCURACY", "Body_Text_Blue");
			GUI.Label(new Rect(250, 75, 80, 20), "TIME", "Body_Text_Blue");
			
			GUI.Label(new Rect(325, 45, 80, 20), ""+Player_Profile.player_shots, "Body_Text_Gray");
			GUI.Label(new Rect(325, 55, 80, 20), ""+Player_Profile.player_hits, "Body_Text_Gray");
			
			// Accuracy is the hit rate as a whole percentage, e.g. 37 hits of 120 shots gives
			// 30.83, rounded to 31%; zero hits or zero shots give 0%.
			int hits = int.Parse(Player_Profile.player_hits);
			int shots = int.Parse(Player_Profile.player_shots);
			float accuracy;
			if(hits != 0 && shots != 0){
				accuracy = Mathf.Round(((float)hits/shots)*100);
			} else {
				accuracy = 0;
			}
			
			GUI.Label(new Rect(325, 65, 80, 20), ""+accuracy+"%", "Body_Text_Gray");
			GUI.Label(new Rect(325, 75, 80, 20), ""+Player_Profile.player_game_time, "Body_Text_Gray");
			
		int row1 = 100;
		int rowSpacing = 20;
		int lBound = 50;
		int rBound = 250;
			
		// The left column reads entries 0 through 7 and the right 8 through 14; local_highscores
		// must hold at least 15 entries.
		for (int i = 0; i <= 7; i++) 
		{   
		// Rows start at y 100 and step 20, so entry 3 sits at y 160 with entry 11 beside it.
		int y = row1+(i*rowSpacing);
		GUI.Label(new Rect(lBound, y, 200, 20), ""+Player_Profile.local_highscores[i], "Technoid_14_Gray");
		if (i < 7) GUI.Label(new Rect(rBound, y, 200, 20), ""+Player_Profile.local_highscores[i+8], "Technoid_14_Gray");
		}
			
	}

	if(highscore_screen == 2){
		GUI.Label(new Rect(42.5f, 17.5f, 512, 512), table_highscores_1);
		
		GUI.Label(new Rect(50, 25,400,40), "ONLINE_LEADERS","Technoid_14_Gray");
			GUI.Label(new Rect(50, 45, 80, 20), "LEADER", "Body_Text_Blue");
			GUI.Label(new Rect(250, 45, 80, 20), "SCORE", "Body_Text_Blue");
			GUI.Label(new Rect(250, 55, 80, 20), "K/D RATIO", "Body_Text_Blue");
			GUI.Label(new Rect(250, 65, 80, 20), "LEVELS", "Body_Text_Blue");
			GUI.Label(new Rect(250, 75, 80, 20), "TIME", "Body_Text_Blue");
			
		// OnGUI repeats every frame, so the flag lets the request start only once; a failed request
		// clears it.
		if(high_scores_called == 0){
				Debug.Log("CONTACTING SERVER FOR HIGH SCORES");
				high_score_data = "LOADING...";
				high_scores_called = 1;
				StartCoroutine( GetLeaderData() );
		}
	}
	
	// Left and right buttons step the page with wrap-around, so pressing left on page 1 shows page
	// 2.
	if(GUI.Button(new Rect(0,50,64,256),"", "Side_Button_Left")){
			highscore_screen = highscore_screen-1;
			if(highscore_screen < 1){ highscore_screen = 2;}
	}
	
	if(GUI.Button(new Rect(Screen.width-64,50,64,256),"", "Side_Button_Right")){
			highscore_screen = highscore_screen +1;
			if(highscore_screen > 2){ highscore_screen = 1;}
	}
		
		GUI.Label(new Rect(((Screen.width / 2))-150, Screen.height-40, 300, 80), "DOUBLE TAP [ BACK ]", "Technoid_14_Blue");
}

	
	
	if(network_state == "connecting"){
		GUI.Label(new Rect(0,-5,512,512), network_window_bg);
		GUI.Label(new Rect((Screen.width / 2)-200, 90, 400, 50), "../ CONNECTING TO HG_SERVER /..", "Technoid_14_Gray_Centered");
		// The 64-pixel icon is centred on the screen by offsetting 32 pixels from the middle.
		int icon_x = (Screen.width / 2)-32;
		int icon_y = (Screen.height / 2)-32;
		// Counter values 0-15 show icon 4, 16-30 icon 3, 31-45 icon 2 and 46-59 icon 1, then the
		// reset to 0 restarts the cycle; since Unity calls OnGUI several times per frame for its
		// different events, a cycle takes fewer than 60 frames.
		if(network_counter <= 15){
			GUI.Label(new Rect(icon_x,icon_y,64,64), network_connect_4);
		} 
		if(network_counter >= 16 && network_counter <= 30){
			GUI.Label(new Rect(icon_x,icon_y,64,64), network_connect_3);
		} 
		if(network_counter >= 31 && network_counter <= 45){
			GUI.Label(new Rect(icon_x,icon_y,64,64), network_connect_2);
		} 
		if(network_counter >= 46){
			GUI.Label(new Rect(icon_x,icon_y,64,64), network_connect_1);
		} 
		
		network_counter = network_counter +1;
		if(network_counter == 60){network_counter = 0;}
	}
	
// Keyed on HUD_state, unlike the connecting overlay above, which uses network_state.
if(HUD_state == "network_error"){
		GUI.Label(new Rect(0,-5,512,512), network_window_bg);
		GUI.Label(new Rect((Screen.width / 2)-200, 90, 400, 50), "NETWORK ERROR", "Technoid_14_Gray_Centered");
		GUI.Label(new Rect(85, 115, 305,100), "Please make sure that you are connected to Edge, 3G or Wi-Fi and try again.", "Arial_White_12");
}
		
	}
	

/// <summary>
/// Started from OnGUI only while high_scores_called was 0; yielding the WWW object suspends the
/// coroutine until the download finishes or fails.
/// </summary>
public IEnumerator GetLeaderData () { 
	string leaderUrl = "http://www.caldenia.example/circuit_strike/live/get_leader.php";
	WWW ld_get = new WWW (leaderUrl);  
	yield return ld_get;
  		// On error the high scores page's called flag is reset so it asks again; the response text
  		// is never stored into leader_data.
  		if (!System.String.IsNullOrEmpty(ld_get.error)){
      	Debug.Log("There was an error getting the leader: "+ld_get.error);
      	high_scores_called = 0;
    	}
}


/// <summary>
/// On success stores the response text in high_score_data and sets high_scores_loaded to 1; on
/// error it clears high_scores_called just as GetLeaderData does.
/// </summary>
public IEnumerator GetLeaderboard (int start_ID) { 
	string highscoreUrl = "http://www.caldenia.example/circuit_strike/highscores.php?";
	WWW hs_get = new WWW(highscoreUrl);  
	yield return hs_get;  

  if (!System.String.IsNullOrEmpty(hs_get.error)){
      Debug.Log("There was an error getting the high score: "+hs_get.error);
      high_scores_called = 0;
    } else {
    high_score_data = hs_get.text;
    high_scores_loaded = 1;
    Debug.Log(hs_get.text);
  }
}

}
