/*
 * Runs the on-screen HUD for three screens: the network scan shown before a level, the game-over
 * panels and the screens announcing a new difficulty. HUD_state picks what OnGUI draws. On the
 * scan screen, Update keeps rerolling four fake network readouts until their timeouts from Start
 * pass. The game-over panels step through gameover_screen 1, 2 and 3, and the third starts a
 * coroutine that fetches leaderboard text from a server and parses its key=value pairs into the
 * display strings. RemoveUI, Replay, ExitGame and Kill_UI end the HUD by destroying its game
 * object or loading another scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// With ExecuteInEditMode on the class, Unity also calls Update and OnGUI in the editor, so the
/// screens can be previewed without entering play mode.
/// </summary>
[System.Serializable]
[ExecuteInEditMode]        

public class UI_HUD         :         MonoBehaviour       {

/// <summary>
/// Shared handle to the HUD. Awake fills it only while it is empty, by finding an existing UI_HUD
/// in the scene, and OnApplicationQuit clears it.
/// </summary>
public static          UI_HUD           menu;
public static          int              network_counter             =               0;

public                 Texture2D        network_connect_1;
public                 Texture2D        network_connect_2;
public                 Texture2D        network_connect_3;
public                 Texture2D        network_connect_4;

public                 GUISkin          csrSkin;

/// <summary>
/// Width scale against an 800-pixel-wide layout. Awake sets it and the layout fields below, so
/// Inspector values for them are replaced at startup.
/// </summary>
public                 float            gui_ratio                   =               0;
public                 float            screen_w;
public                 float            screen_h;
public                 Vector3          gui_scale                   =               Vector3.zero;

public                 int              layout_left                 =               50;
public                 int              headline_height             =               260;
public                 int              stats_height                =               50;

public                 Texture2D        console_window_bg;
public                 Texture2D        black_bg;
public                 Texture2D        black_bg_2;
public                 Texture2D        table_highscores_1;

public                 Texture2D        terminal_full_lowrez_1;
public                 Texture2D        terminal_full_lowrez_2;
public                 Texture2D        terminal_full;
public                 Texture2D        terminal_bottom;
public                 Texture2D        network_window_bg;

public                 Texture2D        skill_level_2_unlocked;
public                 Texture2D        skill_level_3_unlocked;

/// <summary>
/// Becomes 1 once Update has counted 15 frames through terminal_fade_counter; nothing else in this
/// class sets it back.
/// </summary>
private                int              terminal_lowrez             =               0;
private                int              terminal_fade_counter       =               0;

public static          GameEngine       global                                     =               GameEngine.instance;
/// <summary>
/// Selects the screen OnGUI draws: "level_scan", "game_over", "level_2_unlocked" or
/// "level_3_unlocked". Any other value, including the empty default, draws nothing.
/// </summary>
public static          string           HUD_state                                   =               "";
/// <summary>
/// UpdateLeaderboardDetails clears this once its request returns, whether the request succeeded or
/// failed.
/// </summary>
public static          string           network_state                               =               "";

public 				   string 			high_score_data;
private 			   int 				high_scores_loaded			=				0;
private 			   int 				high_scores_called			=				0;
/// <summary>
/// Static, so these flags outlive any one HUD object; Start resets both so each new HUD fetches
/// again. A value of 1 in the first flag blocks a second request until an error or the timeout sets
/// it back to 0.
/// </summary>
public static          int              leaderboard_details_called  =               0;
public static          int              leaderboard_details_loaded  =               0;

public static          int              highscore_screen            =               1;
/// <summary>
/// Game-over panel index. 1 shows the skill level, 2 the stats and 3 the leaderboard. Replay and
/// ExitGame reset it to 1 so the next game over starts at the first panel.
/// </summary>
public static          int              gameover_screen             =               1;

/// <summary>
/// Makes the achievement voice-over play only once for each HUD object, even though OnGUI runs
/// several times per frame.
/// </summary>
private                int              achievements_announced      =               0;     



// ::::: Representational Variables :::::

private                string           online_leader_name          =               "...";
/// <summary>
/// Shown on screen until a leaderboard reply overwrites it; the "..." placeholders are what the
/// player sees before data arrives or when a request fails.
/// </summary>
private                string           online_leader_score         =               "...";
private                float            online_leader_efficiency    =               0;
private                float            online_leader_accuracy      =               0;
private                string           online_ranking              =               "...";
private                string           online_next_rank_score      =               "...";
private                string           num_players                 =               "...";



// ::::: NETWORK DATA :::::

private 			   string[]			Network_Description			=				new string[12];
/// <summary>
/// Text currently shown for one of the scan readouts. Update rerolls it every frame until its lock
/// flag is set.
/// </summary>
private 			   string			_net						=				"";
/// <summary>
/// 0 while rerolling, 1 once the value has settled. Nothing in this class clears these lock flags,
/// so each HUD object settles only once.
/// </summary>
private                int              network_locked              =               0;
     

private 			   string[]			Network_Type 				=				new string[7];
private 			   string			_type						=				"";
private                int              type_locked                 =               0;

private 			   string[]			Hardware_Type 				=				new string[8];
private 			   string			_hardware					=				"";
private                int              hardware_locked             =               0;

private 			   string			_ip							=				"";
private                int              ip_locked                   =               0;

/// <summary>
/// Absolute Time.time deadlines set in Start. Each one ends the rerolling of one readout.
/// </summary>
private                float            timeout_1                   =				0;                                  
private                float            timeout_2                   =				0;                                     
private                float            timeout_3                   =				0;                                 
private                float            timeout_4                   =				0;                                
   




// ::::: Player Profile Variables :::::

private  			   string 			player_UDID                 =               "";     //via Game Object : Player_Profile
private                int              double_tap_enabled          =               0;     

/// <summary>
/// Copies of the player profile filled in Start. Its int fields come from parsing the profile's
/// string values.
/// </summary>
public                 string           player_name                 =               "";
public                 int              player_skill                =               0;
public                 int              player_highscore            =               0;
public                 int              player_xp                   =               0;
public                 int              player_games                =               0;
public                 int              player_kills                =               0;
public                 int              player_deaths               =               0;
public                 int              player_shots                =               0;
public                 int              player_hits                 =               0;
public                 int              player_time                 =               0;
public                 int              player_levels               =               0;



/// <summary>
/// Runs before Start. It fixes the singleton and the screen-relative layout before any OnGUI pass
/// uses them.
/// </summary>
public virtual      void             Awake                                        ()          {
		// Unity's bool test on an object is false for a destroyed object as well as for null, so a
		// stale reference is also replaced here.
		if( !menu )			menu 				= 				FindObjectOfType( typeof(UI_HUD) ) as UI_HUD;
        print("init" + name); 			
       
        screen_w                    =               Screen.width; 
        screen_h                    =               Screen.height;
        
		// Example: a screen 1024 wide gives 1024 / 800 = 1.28, so the 600-unit headline label
		// becomes 768 pixels wide.
		gui_ratio 				    =               screen_w / 800;                     //800x600 design template
		gui_scale 				    =   			new Vector3 ( gui_ratio,gui_ratio,1 );	
                
        layout_left                 =               0;
        // Places the headline a little below mid-screen. On a 768-pixel-high screen, 768 * 0.45 =
        // 345.6 becomes 345 after the int cast.
        headline_height             =               (int)(screen_h * 0.45f);
		stats_height                =               80;
		
        }


/// <summary>
/// Drops the static reference so it does not keep pointing at this component after the application
/// quits.
/// </summary>
public virtual      void     OnApplicationQuit                                         ()           {     menu              =           null;        }





/// <summary>
/// Copies profile data and starts the scan timers. It runs once, after Awake.
/// </summary>
public virtual      void             Start                                        ()          {   
		if(Player_Profile.profile_loaded==1){
            player_name             =               Player_Profile.player_name;
            player_skill            =               Player_Profile.player_skill;
            player_highscore        =               Player_Profile.player_highscore;
            // These profile values are strings. int.Parse throws a FormatException if one is empty
            // or not numeric, and that would end Start before the timers below are set.
            player_xp               =               int.Parse(Player_Profile.player_xp);	
            player_games            =               int.Parse(Player_Profile.player_games);
            player_kills            =               int.Parse(Player_Profile.player_kills);
            player_deaths           =               int.Parse(Player_Profile.player_deaths);
            player_shots            =               int.Parse(Player_Profile.player_shots);
            player_hits             =               int.Parse(Player_Profile.player_hits);
            player_levels           =               int.Parse(Player_Profile.player_levels);
            }
        
        // Runs whether or not the profile is loaded, so the high score and UDID are copied even
        // when the block above is skipped.
        player_highscore            =               Player_Profile.player_highscore; 
        player_UDID 				= 				Player_Profile.player_UDID;
        
        //rotate ip - Network Scan
        timeout_1                   =               Time.time + 1.0f;      
        // The deadlines are 0.25 seconds apart, so the readouts settle one after another: network
        // at +1.0, access type at +1.25, hardware at +1.5 and IP at +1.75 seconds.
        timeout_2                   =               Time.time + 1.25f;        
        timeout_3                   =               Time.time + 1.50f;       
        timeout_4                   =               Time.time + 1.75f;  

        // These static flags may still be set from an earlier HUD, so they are cleared here to let
        // the leaderboard panel request fresh data.
        leaderboard_details_called  =               0;
        leaderboard_details_loaded  =               0;

        }
        
        

/*
DISPLAY NO INFO SCREEN
*/


// == Update ==
public virtual      void             Update                                       ()          {        


// ::::: NETWORK CYCLE

//NETWORK TYPE
if(Time.time 		>=				  timeout_1			&&		 network_locked==0)			{
			// After the deadline passes, the value is picked one last time and the lock stops any
			// further rerolls.
			network_locked				=				 1;
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to 11, matching the 12-entry array.
            _net                        =                 Network_Description[  Random.Range(0, 12 )  ];
            }
            
else        if(     network_locked==0       )             _net                         =                 Network_Description[  Random.Range(0, 12 )  ];




//NETWORK ACCESS
if(Time.time 		>=				  timeout_2			&&		 type_locked==0)			{
			type_locked				    =				 1;
            _type                        =                 Network_Type[  Random.Range(0, 7 )  ];
            }
            
else        if(     type_locked==0       )             _type                         =                 Network_Type[  Random.Range(0, 7 )  ];



//HARDWARE
if(Time.time 		>=				  timeout_3			&&		 hardware_locked==0)			{
			hardware_locked				    =				 1;
            _hardware                        =                 Hardware_Type[  Random.Range(0, 8 )  ];
            }
            
else        if(     hardware_locked==0       )             _hardware                         =                 Hardware_Type[  Random.Range(0, 8 )  ];




//IP ADDRESS
if(Time.time 		>=				  timeout_4			&&		 ip_locked==0)			{
			ip_locked				    =				 1;
            _ip                        =                 Random.Range(0, 256 ) + "." + Random.Range(0, 256 ) + "." + Random.Range(0, 256 ) + "." + Random.Range(0, 256 );
            }
            
else        if(     ip_locked==0       )             _ip                         =                 Random.Range(0, 256 ) + "." + Random.Range(0, 256 ) + "." + Random.Range(0, 256 ) + "." + Random.Range(0, 256 );


                    



//if single finger double tap
if(Input.touchCount==1)	{	if(Input.GetTouch(0).tapCount == 2) {   RemoveUI() ;   }	}   



//Exception: Messaging timeout

if(GameEngine.msg_state==1     &&     Time.time >= GameEngine.msg_timeout)             GameEngine.msg="";




//if terminal lowrez not complete, display alt terminal bg - fx enabled only
if(terminal_lowrez==0)             { 
			// This counts frames rather than seconds, so the delay depends on frame rate: at 60
			// fps, 15 frames is about a quarter of a second.
			terminal_fade_counter      +=       1;
			if(terminal_fade_counter>=15)     terminal_lowrez      =      1;
			}												

//-----------------------

}

/*
REMOVEUI

TAKES THE PLAYER FROM AN INFO SCREEN, INTO A PRE GAME SCAN STATE, UNTIL THE GAME OBJECT OF
UI_HUD IS REMOVED

ALSO HANDLES OTHER UI FUNCTIONALITY...
*/

// == RemoveUI ==
public virtual     void        RemoveUI                              ()         { 

                 // Only the scan screen and the game-over screen react. Any other HUD_state does
                 // nothing here.
                 if(     HUD_state      ==      "level_scan"								       )       { 			



                 					//if alt terminal reveal complete,  and not yet snapped to game screen, do so
                 					if(  FX_Camera.start_game_called == 0 )                 { 
                 							    // If the camera has not yet reached the game view,
                 							    // it is sent there first and then the HUD is
                 							    // destroyed.
                 							    FX_Camera.display.Move_Camera("game");
	                 					        // Both flag checks run in sequence. This guard, and
	                 					        // the one below, keep a second DestroyImmediate call
	                 					        // off an object that has already been destroyed.
	                 					        if( gameObject )     DestroyImmediate( gameObject );  
                 						       }
 	
 								//if alt terminal reveal complete and the camera has now hit the main game screen, destroy the UI Object
                 					         if(  FX_Camera.start_game_called == 1 )                 {     if ( gameObject )     DestroyImmediate( gameObject );               }       
                 					                         
                 										  }



     //if continue or replay from game over, snap the game screen as new...
  
  
          if(     HUD_state      ==      "game_over"			)                                                       {     Replay( );	           }    




    }  //---------------------




/*
Replay

RESETS THE PLAYER STATS AND STARTS THE GAME OVER   

*/


// == Replay ==
public virtual void Replay                                  ()          {       
     
     // == Reset The Game State ==
     
     AudioController.instance.StopMusic( );                                                                     //stop music so the level can change properly
     // Runs after the music stops and before the camera move, so the new game's numbers are reset
     // before the restart view is shown.
     GameEngine.instance.NewGame();                                                                             //fresh numbers, new game
     AudioController.instance.InitHeartbeat( );                                                                 //peculiar to game over screen, re-init heart (once removed this only needs init once)


     // == Snap Out Of Game and Show the Splash Screen Again ==
     
     FX_Camera.display.Move_Camera("restart");                                                                  //overwrite the cameras to the current loop before moving away from hud       
     // Resets the panel index before the object goes away, since the static value would otherwise
     // carry over to the next game-over screen.
     gameover_screen      =      1;                                                                             
	 // DestroyImmediate removes the HUD right away instead of at the end of the frame, so it is
	 // gone before the restarted loop draws.
	 if( gameObject )     DestroyImmediate( gameObject );  													   
	

     }


/*
ExitGame

CLEAN UP THE GAME, FULL QUIT FROM THE GAME OBJECT

*/


// == ExitGame ==
public virtual      void    ExitGame                               () 			{

       // Clears the loaded flag and destroys the profile object by name, so the menu scene starts
       // without the old profile. Destroy on a null result from GameObject.Find is not reached by
       // anything else here.
       if(Player_Profile.profile_loaded==1)	{    Player_Profile.profile_loaded=0;   GameObject player_profile = GameObject.Find("__Player_Profile");        Destroy( player_profile );      }
       gameover_screen      =      1;
       // Loading a new scene destroys this HUD along with the rest of the current scene.
       Application.LoadLevel("Load_Main_Menu");
 
	}



// == Kill_UI ==
public virtual      void    Kill_UI                             () 			       {
     // Destroy only takes effect at the end of the frame. Disabling first stops Update and OnGUI
     // from running again on this component in the meantime.
     enabled        =        false; 
     Destroy( gameObject );
	}




/// <summary>
/// Called by Unity several times per frame, for layout and for input events, so one-time actions
/// here need flags such as achievements_announced and leaderboard_details_called.
/// </summary>
public virtual      void         OnGUI                                        ()          {

           
//make script skin pretty
if (csrSkin)    GUI.skin            =               csrSkin; else Debug.Log("StartMenuGUI: GUI Skin object missing!");





// The scan screen shows the level number and the three readouts that Update is rerolling, so they
// visibly flicker until they settle.
if(HUD_state=="level_scan")          {  //if Level Scan

// Drawn first and oversized, so the screen is covered and every later label draws over it.
GUI.Label   (   new Rect( 0, -3, 1024, 1024 ),      black_bg            );          //black BG

// Layout pattern used throughout: x is layout_left, which Awake sets to 0, y is measured from
// headline_height, and widths scale with gui_ratio while heights stay fixed.
GUI.Label   (   new Rect( layout_left  , headline_height  , 600 * gui_ratio, 78  ), "/network_ " + GameEngine.level,       "Headline_1" ); 	//HEADLINE

GUI.Label   (   new Rect( layout_left  , headline_height + 78 , 450 * gui_ratio, 18  ), "" + _net,                                    "Subhead_2" ); 	//SUBHEADLINE
GUI.Label   (   new Rect( layout_left  , headline_height + 78 + 18, 450 * gui_ratio, 18  ), "network_access/ " + _type,          "Subhead_2" ); 	//SUBHEADLINE
GUI.Label   (   new Rect( layout_left  , headline_height + 78 + 36, 450 * gui_ratio, 18  ), "hardware_type / " + _hardware,        "Subhead_2" ); 	//SUBHEADLINE



// The button sits 178 pixels from the right edge and 100 from the bottom. On a 1024x768 screen its
// corner is at (846, 668).
if( GUI.Button      (   new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),           "",      "Button_Confirm" )         )             {  RemoveUI( );     }      //CONFIRM BUTTON


              } //-----------------------




// The game-over screen draws the score and subheading on every panel, then only the block that
// matches gameover_screen.
if(HUD_state=="game_over")          {  //if Game Over

GUI.Label   (   new Rect( 0, -3, 1024, 1024 ),      black_bg_2            );          //black BG

// The score uses the large headline style that the scan screen uses for the network name.
GUI.Label   (   new Rect( layout_left  , headline_height  , 600 * gui_ratio, 78  ), "" + GameEngine.score  ,       "Headline_1" ); 	//HEADLINE
GUI.Label   (   new Rect( layout_left  , headline_height + 78 , 400 * gui_ratio, 28  ), "/game_over"  ,       "Subhead_1" ); 	//HEADLINE






// First panel. It shows the profile's rank level and any achievements unlocked during the game.
if(gameover_screen==1) 		{
GUI.Label   (   new Rect( layout_left , stats_height, 200 * gui_ratio, 150  ), "" + Player_Profile.rank_level,       "Headline_Number" ); 	//HEADLINE	
GUI.Label   (   new Rect( layout_left + 40 , stats_height - 12, 200 * gui_ratio, 28  ), "/skill_level",                  			           "Stats_1" ); 	//HEADLINE	


//Unlocked stats holder			

if(GameEngine.stats_achievements_unlocked>0		&&		achievements_announced==0)	{			
															// Setting the flag before starting the voice-over
															// keeps the later OnGUI passes in this frame from
															// starting it again.
															achievements_announced=1;
		                                                    // The coroutine runs on the audio object rather than
		                                                    // on this HUD, so it keeps playing after the HUD is
		                                                    // destroyed.
		                                                    Audio_Ship_Nav.instance.StartCoroutine( Audio_Ship_Nav.instance.VoiceOver("voice_over_10")  );
		                                                    
		                                                    }


// With exactly one unlock the text is singular. With more it includes the count, for example "[ 3
// ] ACHIEVEMENTS!". With none, no line is drawn.
if(GameEngine.stats_achievements_unlocked==1) 	{ 	GUI.Label   (   new Rect( layout_left , headline_height + 78 + 28, 480 * gui_ratio, 28  ), "/YOU UNLOCKED [ 1 ] ACHIEVEMENT!",       "Subhead_1" ); 	 }
else if(GameEngine.stats_achievements_unlocked>1) 	{ 	GUI.Label   (   new Rect( layout_left , headline_height + 78 + 28, 480 * gui_ratio, 28  ), "/YOU UNLOCKED [ " + GameEngine.stats_achievements_unlocked + " ] ACHIEVEMENTS!",       "Subhead_1" ); 	 }
			



// Each confirm button moves one panel forward, from 1 to 2 here and from 2 to 3 on the next panel.
if( GUI.Button( new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),        "",      "Button_Confirm" )             )       { gameover_screen      =      2;       }      //CONFIRM BUTTON


                }  // if gameover 1, ALPHA









// Second panel. Labels sit at x+40 and x+400, and their values at x+200 and x+560, in rows 28
// pixels apart.
if(gameover_screen==2) 		{

GUI.Label   (   new Rect( layout_left  + 40 , stats_height, 80, 20  ), "level /",                   "Stats_1" ); 	//stat				
GUI.Label   (   new Rect( layout_left  + 40 , stats_height+28, 80, 20  ), "kills /",                 "Stats_1" ); 	//stat				
GUI.Label   (   new Rect( layout_left  + 40 , stats_height+56, 80, 20  ), "deaths /",                "Stats_1" ); 	//stat				
GUI.Label   (   new Rect( layout_left  + 40 , stats_height+84, 80, 20  ), "efficiency /",                "Stats_1" ); 	//stat				


GUI.Label   (   new Rect( layout_left  + 200 , stats_height, 80, 20  ), "" + GameEngine.level,                   "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 200 , stats_height+28, 80, 20  ), "" + GameEngine.stats_player_total_kills,                   "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 200 , stats_height+56, 80, 20  ), "" + GameEngine.stats_player_total_deaths,                    "Stats_1" ); 	//stat

float efficiency;
// Shown with two decimals and ":1" appended, so 3 kills per death reads "3.00:1". If either total
// is zero, it reads "0.00:1".
if(GameEngine.stats_player_total_kills!=0     &&     GameEngine.stats_player_total_deaths!=0)             efficiency                  =               GameEngine.stats_player_total_kills/GameEngine.stats_player_total_deaths;         else        efficiency                  =                       0;       //divide very carefully
GUI.Label   (   new Rect( layout_left  + 200 , stats_height+84, 80, 20  ), "" + efficiency.ToString("f2") + ":1",         		  "Stats_1" ); 	//stat






GUI.Label   (   new Rect( layout_left  + 400 , stats_height, 80, 20  ), "shots /",                   "Stats_1" ); 	//stat				
GUI.Label   (   new Rect( layout_left  + 400 , stats_height+28, 80, 20  ), "hits /",                "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 400 , stats_height+56, 80, 20  ), "accuracy /",                "Stats_1" ); 	//stat			
GUI.Label   (   new Rect( layout_left  + 400 , stats_height+84, 80, 20  ), "time /",                "Stats_1" ); 	//stat


GUI.Label   (   new Rect( layout_left  + 560 , stats_height, 80, 20  ), "" + GameEngine.stats_player_total_shots,                   "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 560 , stats_height+28, 80, 20  ), "" + GameEngine.stats_player_total_hits,                   "Stats_1" ); 	//stat

float accuracy;
// Shown as a whole-number percentage. Zero shots or zero hits both show "0%".
if(GameEngine.stats_player_total_hits!=0        &&     GameEngine.stats_player_total_shots!=0)      accuracy                       =               Mathf.Round( (GameEngine.stats_player_total_hits/GameEngine.stats_player_total_shots) * 100);         else         accuracy                        =                0;       //divide very carefully
GUI.Label   (   new Rect( layout_left   + 560 , stats_height+56, 80, 20  ), "" + accuracy + "%",       		  "Stats_1" ); 	//stat

// Rounded to whole seconds first, so 119.6 seconds shows as "2 min 0 sec".
float roundedTime            =       Mathf.Round(GameEngine.stats_game_completion);
// Example: 125 seconds gives floor(125 / 60) = 2 minutes and 125 % 60 = 5 seconds, shown as "2 min
// 5 sec".
float minutesTime            =       Mathf.Floor(roundedTime/60);
float secondsTime            =       Mathf.Round(roundedTime%60);

GUI.Label   (   new Rect( layout_left  + 560 , stats_height+84, 80, 20  ), "" + minutesTime + " min " + secondsTime + " sec",         		  "Stats_1" ); 	//stat






if( GUI.Button( new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),        "",      "Button_Confirm" )             )       { gameover_screen      =      3;       }      //CONFIRM BUTTON



                }  // if gameover 2 STATS








// Last panel. It shows leaderboard data and offers either leaving to the main menu or replaying.
if(gameover_screen==3) 		{ 

// Starts the fetch only in online mode and only once while the flag is 1. Until data arrives, the
// labels below show their "..." defaults.
if( Player_Profile.online_enabled == 1 && leaderboard_details_called == 0 )  {     leaderboard_details_called = 1;          StartCoroutine( UpdateLeaderboardDetails() );   }      //if online mode, always keep leaderboard up to date...




GUI.Label   (   new Rect( layout_left  + 40 , stats_height, 150, 60  ), "world_leader",                "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 300 , stats_height, 300, 40  ), "" + online_leader_name,   		  "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 500 , stats_height, 300, 40  ), "" + online_leader_score,  		  "Stats_1" ); 	//stat

GUI.Label   (   new Rect( layout_left  + 40 , stats_height+28, 150, 60  ), "your_ranking /",                "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 300 , stats_height+28, 300, 40  ), "" + online_ranking,      	  "Stats_1" ); 	//stat

GUI.Label   (   new Rect( layout_left  + 40 , stats_height+56, 150, 60  ), "score_to_beat /",                "Stats_1" ); 	//stat
GUI.Label   (   new Rect( layout_left  + 300 , stats_height+56, 300, 40  ), "" + online_next_rank_score,      	  "Stats_1" ); 	//stat



// Cancel sits one button width left of Replay, at screen_w - 306, so the two do not overlap.
if( GUI.Button( new Rect( screen_w-50-256 , screen_h-100 , 128 , 64 ),           "",      "Button_Cancel" )          )         { 	ExitGame();														 	}      //CANCEL

if( GUI.Button( new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),           "",      "Button_Replay" )          )         { 	Replay();														 	}      //CONTINUE




} //if gameover 3 LEADERS



} // if game over 






// The unlock screens show a badge above the headline. Their confirm buttons switch to "game_over",
// whose panels first draw on the next OnGUI pass because that check comes earlier in this method.
if(HUD_state=="level_2_unlocked")   {  //if Level 2 Unlocked

GUI.Label   (   new Rect( 0, -3, 1024, 1024 ),      black_bg_2            );          //black BG
GUI.Label   (   new Rect( layout_left  + 30 , headline_height-160, 128, 128 ),       skill_level_2_unlocked         );
GUI.Label   (   new Rect( layout_left  , headline_height  , 600 * gui_ratio, 78  ), "/hard.core",       "Headline_1" ); 	//HEADLINE
GUI.Label   (   new Rect( layout_left  , headline_height + 78 , 400 * gui_ratio, 28  ), "/new_difficulty_unlocked!",       "Subhead_1" ); 	//HEADLINE

// Only HUD_state changes here. gameover_screen keeps its value, so the game-over screen resumes at
// whichever panel it last held.
if( GUI.Button      (   new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),           "",      "Button_Confirm" )         )             {  HUD_state          =          "game_over";     }      //CONFIRM BUTTON


              } //-----------------------



if(HUD_state=="level_3_unlocked")   {  //if Level 3 Unlocked

GUI.Label   (   new Rect( 0, -3, 1024, 1024 ),      black_bg_2            );          //black BG

GUI.Label   (   new Rect( layout_left  + 40 , headline_height-160, 128, 128 ),       skill_level_3_unlocked         );
GUI.Label   (   new Rect( layout_left  , headline_height  , 300 * gui_ratio, 78  ), "/l33t",       "Headline_1" ); 	//HEADLINE
GUI.Label   (   new Rect( layout_left  , headline_height + 78 , 400 * gui_ratio, 28  ), "/new_difficulty_unlocked!",       "Subhead_1" ); 	//HEADLINE

if( GUI.Button      (   new Rect( screen_w-50-128 , screen_h-100 , 128 , 64 ),           "",      "Button_Confirm" )         )             {  HUD_state          =          "game_over";     }      //CONFIRM BUTTON


              } //-----------------------








        }  //FUNCTION  ----------------------





/* 
StringToArray

Takes the string output from a php get and organizes it into a logic-based array output
on the fly
*/


// == StringToArray ==
public virtual      void         StringToArray                                   (   string      reply         )       {
         	
 
 
//split into array of name value pairs          
string[] output_array   =   reply.Split("&"[0]);

               
//count array length
string[] output_array_names      =      new string[output_array.Length];
// Sized to the number of '&'-separated items. Only items that contain '=' are stored, so trailing
// slots may stay null.
string[] output_array_values      =      new string[output_array.Length];
// Counts only the pairs that contain '=', so it is also the next free slot in the name and value
// arrays.
int counter      =      0;        

//run through the array
foreach (  string item in output_array       )       {



// --- If a track split found ---

if(  item.IndexOf("=") !=   -1         ) {
           
            //split into name and score
            string[] name_value_temp    =    item.Split("="[0]);
                        
            // --- SET VARS ---
            
            //split into array for usage
            string name    =    name_value_temp[0];
            // Only the first two pieces of the split are used. "a=1=2" gives value "1", and "a="
            // gives an empty value. An empty reply yields one item with no '=', so nothing is set.
            string value    =    name_value_temp[1];
           
            //DEBUG
            Debug.Log("Key: " + name + ", Value: " + value);
                    
            //set new name value pairs
            output_array_names[ counter ]                   =                  name;
            output_array_values[ counter ]                  =                 value;
            
        	//ACTIONS ON NAMED OUTPUTS
       		if(name=="leader_name")            {     online_leader_name          =      value;   }
       		// Example: the reply "leader_name=AAA&leader_score=900" sets the leader name to "AAA"
       		// and the score to "900", and leaves the ranking unchanged.
       		if(name=="leader_score")            {     online_leader_score          =      value;   }
       		if(name=="player_ranking")            {     online_ranking          =      value;   }
 


//increase counter    
counter++;


      						}  //if input split char for name value pairs found   
      						
                      		}   //--------     
                     
                     }    //function ---------------



/* 
GetPlayerRanking

PING THE SERVER AND GET THE PLAYER'S RANKING IF LOGGED IN...


*/

// == GetPlayerRanking ==
public 				virtual 				IEnumerator 				GetPlayerRanking			()       {
     
     
      // Coroutine: it sends the stored UDID as a query parameter, waits for the download and, on
      // success, passes the body to StringToArray.
      Debug.Log("GET LEADER DATA");
      

      string rankingUrl      =     "http://www.game-server.example/circuit_strike/live/get_player_ranking.php?player_UDID=" + player_UDID;                                                        
      
      // Yielding the WWW object suspends the coroutine until the request has finished or failed.
      WWW pr_get = new WWW(rankingUrl);
      yield return pr_get;
      
      // A non-empty error string means the request failed. The reply is then only logged, and the
      // displayed strings keep their previous values.
      if(     !string.IsNullOrEmpty(pr_get.error)    ) {           
      
                                     //Error							Exception
      Debug.Log("There was an error getting the leader: " + pr_get.error);				

}     
      
      
      else      {       
                
                
                        /* SET VALUES */            StringToArray(      pr_get.text      );                   //set the Play Buttons

                      
}       //--------------       an ranking does exist....
                     
                
          }  //function ---------------    



/* 
LeaderDetailsToArray

Takes the string output from a php get and organizes it into a logic-based array output
on the fly with specs peculiar to just leader details by UDID.
*/

// == LeaderDetailsToArray ==
public virtual void LeaderDetailsToArray(   string      reply         )       {
         	
 
 
//split into array of name value pairs          
string[] output_array                     =                   reply.Split("&"[0]);

               
//count array length
string[] output_array_names               =                   new string[output_array.Length];
// Same '&' and '=' parsing as StringToArray, with more recognised keys. Unknown keys are skipped.
string[] output_array_values              =                   new string[output_array.Length];

int counter                               =                   0;        

//run through the array
foreach (  string item in output_array       )       {



// --- If a track split found ---

if(  item.IndexOf("=") !=   -1         ) {
           
            //split into name and score
            string[] name_value_temp                                                       =                    item.Split("="[0]);
                        
            // --- SET VARS ---
            
            //split into array for usage
            string name                                                                    =                    name_value_temp[0];
            // A repeated key is applied again, so its last occurrence in the reply wins.
            string value                                                                   =                    name_value_temp[1];
           
            
            //ACTIONS ON NAMED OUTPUTS
          	if(name=="player_ranking")                         online_ranking                              =                    value;  
			if(name=="next_rank_score")                        online_next_rank_score                      =                    value; 
			if(name=="num_players")                            num_players                                 =                    value; 
			if(name=="leader_name")                            online_leader_name                          =                    value;  
			if(name=="leader_score")                           online_leader_score                         =                    value; 
			// The invariant culture makes "0.75" parse with a dot as the decimal separator in
			// every locale. A non-numeric value makes float.Parse throw, which ends parsing before
			// the loaded flag is set.
			if(name=="leader_efficiency")                      online_leader_efficiency                    =                    float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); 
			if(name=="leader_accuracy")                        online_leader_accuracy                      =                    float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);

//increase counter    
counter++;

  }  //if input split char for name value pairs found   
     
     }   //--------     
                     
                     // Set only after the whole reply has been parsed without an exception, even
                     // if it held no recognised keys.
                     leaderboard_details_loaded = 1;
                     
}    //function ---------------


// == UpdateLeaderboardDetails ==
public 				virtual 				IEnumerator 				UpdateLeaderboardDetails			()       {
     
     
      
      
 //REFRESH VAR :::::::
 int refresh_ID                                           =				Random.Range(10000, 50000);

      
      
      
      // Adds a random number from 10000 to 49999, since the upper bound is excluded, so
      // consecutive requests use different URLs.
      string leaderUrl      =     "http://live.game-server.example/connect/cs_get_leaderboard_details.php?player_UDID=" + Player_Profile.player_UDID + "&refresh=" + refresh_ID;
      
      
       
      WWW ld_get = new WWW(leaderUrl);

		// If no reply arrives within 3 seconds, ConnectionTimeout resets the request flag so the
		// leaderboard panel can start another fetch.
		Invoke( "ConnectionTimeout", 3 );                                                     //timeout

      yield return ld_get;
      
      
      // Runs on both success and failure, since it comes straight after the yield.
      network_state = "";                                                                       //clear the system visual cue

		// Cancelled as soon as the reply arrives, so a reply within 3 seconds leaves the request
		// flag alone on success.
		CancelInvoke( "ConnectionTimeout" );




      // A failed request leaves the "..." defaults or any earlier values on screen.
      if(     !string.IsNullOrEmpty(ld_get.error)    ) {           
      
                                     //Error							Exception
      Debug.Log("There was an error getting the leader: " + ld_get.error);				
      
		// Clearing the flag makes the final game-over panel start another request on its next
		// OnGUI pass, so failures are retried while that panel stays open.
		leaderboard_details_called = 0;                                     //keep trying...						     
               
      }     
      
      else      {       
                                               

                        /* SET VALUES */            
                        
                        LeaderDetailsToArray(      ld_get.text      );                   
                        

}       //--------------       an ranking does exist....
                     
                
          }  //function ---------------    





// == ConnectionTimeout ==
public 				virtual		void				ConnectionTimeout				() 				       		{

      // Has the same effect as the error path in UpdateLeaderboardDetails: the next OnGUI pass on
      // the leaderboard panel starts a new request.
      leaderboard_details_called = 0;                                     //keep trying...	
      		}





/// <summary>
/// Fills the three tables that Update picks from. Each table has exactly as many entries as the
/// Random.Range bound used for it, 12, 7 and 8, so every index Update can draw holds a string.
/// </summary>
public 				virtual		void				Main							()				{

// Indices 0 to 11 match Random.Range(0, 12) in the network readout.
Network_Description[0]                    =                  "TRAFFIC_CONTROL_NETWORK";
Network_Description[1]                    =                  "FACIAL_RECOGNITION_NETWORK";
Network_Description[2]                    =                  "FINGERPRINT_DATABASE";
Network_Description[3]                    =                  "RFID_IMPLANT_NETWORK";
Network_Description[4]                    =                  "DNA_TRACKING_DATABASE";
Network_Description[5]                    =                  "CREDIT_CARD_TRACKING_NETWORK";
Network_Description[6]                    =                  "STREETVIEW_CAMERA_NETWORK";
Network_Description[7]                    =                  "SECURITY_CHECKPOINT_NETWORK";
Network_Description[8]                    =                  "DMV_DATABASE";
Network_Description[9]                    =                  "MEDICAL_RECORDS_DATABASE";
Network_Description[10]                    =                  "SOCIAL_SECURITY_DATABASE";
Network_Description[11]                    =                  "IRS_DATABASE";

// Indices 0 to 6 match Random.Range(0, 7) in the access readout.
Network_Type[0]                         =                  "COMM_SAT";
Network_Type[1]                         =                  "FIBER_OPTIC";
Network_Type[2]                         =                  "RADIO_SPECTRUM";
Network_Type[3]                         =                  "UHF/VHF";
Network_Type[4]                         =                  "WIFI";
Network_Type[5]                         =                  "T1/MAIN";
Network_Type[6]                         =                  "GPS";

// Indices 0 to 7 match Random.Range(0, 8) in the hardware readout.
Hardware_Type[0]                         =                  "WIFI_AP";
Hardware_Type[1]                         =                  "ROUTER";
Hardware_Type[2]                         =                  "SWITCH";
Hardware_Type[3]                         =                  "TERMINAL";
Hardware_Type[4]                         =                  "BRIDGE";
Hardware_Type[5]                         =                  "GATEWAY";
Hardware_Type[6]                         =                  "HUB";
Hardware_Type[7]                         =                  "MODEM";
									}




}
