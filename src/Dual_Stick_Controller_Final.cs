using UnityEngine;
using System.Collections;

[System.Serializable]
public class Dual_Stick_Controller_Final : MonoBehaviour
{
//  Dual Stick Controller
    public static Dual_Stick_Controller_Final output;

    public static GameEngine global = GameEngine.instance;

    // HID outputs (control signals - accelerometer and rotation)
    public static float input_accel;            // binary on/off to thrust

    public static float output_accel;           // smoothed out accelerometer-control signal to the ships script

    public static float output_accel_rate;      // speed at which the accel_control signal approaches 1 ( varies by 'friction' the ship has in motion        

    public static float output_accel_x;         // axial thrust control 

    public static float output_accel_y;

    public static float input_rotation;         // binary on/off to rotate left or right

    public static float output_rotation;        // control signal for rotation to be used with Lerp on the ship's rotation

    public static float output_rotation_angle;  // euler angle of the rotation, this is what will be added to the ship's rotation for gyroscopic control

    public static int fire;            // fire control. what a good lookin' dog!

    public static float output_fire_angle;      // angle the gun will be rotated around z

    private int pause_button_touch_ID = -1;
    private float UI_scale = 1.0f;    

    // Dual Stick textures [These are controlled by THIS script with renderer.enabled]
    private GameObject Camera_Rig;  
    private GameObject Left_Stick;                    // These are moving axially on X and Y to follow the users touch, the texture boundaries are the coordinates
    private GameObject Left_Stick_UI;                 // Like a gigantic virtual touchpad _| Left_Stick_UI |_  
    private GameObject Right_Stick;                   // These are moving axially on X and Y to follow the users touch, the texture boundaries are the coordinates
    private GameObject Right_Stick_UI;                // Like a gigantic virtual touchpad _| Right_Stick_UI |_  
    private Transform Left_Stick_Transform;  
    private Transform Right_Stick_Transform;  

    // taps & clicks for the dual sticks 
    private bool left_stick_down = false;
    private Rect left_stick_area;                      // will declare as new Rect(), a rect data type, with a vector2d constructor in Start()
    private Vector2 left_stick_center = Vector2.zero;
    private int left_stick_touch_ID = -1;

    private bool right_stick_down = false;
    private Rect right_stick_area;
    private Vector2 right_stick_center = Vector2.zero;
    private int right_stick_touch_ID = -1;

    private Vector3 touch_3DL;                        // Where the stick appears const. current touch position with z buffer
    private Vector3 touch_3DR;

    // Dual Stick Buttons
    private GameObject Right_Stick_Button;
    private GameObject Left_Stick_Button;

    // Pause Button
    private Rect pause_button_area;
    private bool pause_button_down = false;


    // bullet time & shields 
    private int shield_activated = 0;

    // Player HUD
    private GUITexture Lives;
    public Texture2D lives_0;
    public Texture2D lives_1;
    public Texture2D lives_2;
    public Texture2D lives_3;
    public Texture2D lives_4;

    public GUISkin csrSkin;
	
    public float gui_ratio;
    public float screen_w;
    public float screen_h;
    
    public Vector3 gui_scale = Vector3.zero;

    public int layout_left = 50;
    public int headline_height = 260;
    
    private GUIText score;
    private GUIText highscore;
    private GUIText bullet_time;
    private GUIText countdown;

    private GUIText fps;
    public float updateInterval = 0.5f;
    private int fps_state = 1; // 0 OFF 1 ON
    private float accum;
    private float frames;
    private float timeleft;

    private GUIText msg;
    
    private int game_paused = 0;

    private int doubletap_enabled = 0;
    private float doubletap_timeout;
    
    // Pause Menu
    public GameObject UI_Pause_Menu;
    
    // God Menu
    public GameObject UI_God_Menu;
    private GameObject newMenu;
    
    private float kEraseAccelerationThreshold = 1.5f; // Filter shake data, crazy!
    private Vector3 shake_accel = Vector3.zero;
    private float sx;
    private float sy;
    private float sz;
    private float shake_intensity = 0; // how rough is the shake?
    private float shake_delay = 0;
	
	// Movement
    private float min_x = -360.0f;  // left           
    private float max_x =  360.0f;  // right
    private float min_y =  -60.0f;  // down
    private float max_y =   60.0f;  // up
    
    private Vector2 l_center_point;  
    private Vector2 l_coord;
    private float xl_dist;
    private float yl_dist;
    private float l_angle;
    
    private Vector2 r_center_point;  
    private Vector2 r_coord;
    private float xr_dist;
    private float yr_dist;
    private float r_angle;
    
    ///==============================///
    
    public ArrayList tracker3s = new ArrayList();
    public Hashtable tracker3Lookup = new Hashtable();
    
    public void Awake()
    {
		// Keeps the first instance already assigned; any later copy of this component leaves the
		// static reference unchanged.
		if (!output) output = (Dual_Stick_Controller_Final)FindObjectOfType(typeof(Dual_Stick_Controller_Final));
        Input.multiTouchEnabled = true;
        
        screen_w = Screen.width;
        screen_h = Screen.height;
        
        // UI is laid out for a 960-pixel-wide screen; on a 1920-wide screen gui_ratio is 2, so
        // gui_scale doubles X and Y and leaves Z at 1.
        gui_ratio = screen_w/960;
        gui_scale = new Vector3(gui_ratio, gui_ratio, 1);
    }
    
    public void OnApplicationQuit()
    {
        output = null;
    }
    
    public void Start () 
    {
    // Overrides the 1.0 field default, so the pause strip below spans 0..960 wide and starts 580
    // pixels up, 60 pixels tall.
    UI_scale = 2.0f;
    output_accel_rate = 0.125f;

    pause_button_area = new Rect(0, (290 * UI_scale), (480 *UI_scale), (30 *UI_scale) );  

    Left_Stick = GameObject.Find("Analog_Stick_UI_L") ;
    Left_Stick_Transform = Left_Stick.transform;
    Left_Stick_UI = GameObject.Find("LStick_Ring_GFX") ;
    Left_Stick_UI.renderer.enabled = false;
    
    Right_Stick = GameObject.Find("Analog_Stick_UI_R") ;
    Right_Stick_Transform = Right_Stick.transform;
    Right_Stick_UI = GameObject.Find("RStick_Ring_GFX") ;
    Right_Stick_UI.renderer.enabled = false;
    
    // Each stick owns one half of the screen width, and the top 256 pixels are excluded so touches
    // there never grab a stick.
    left_stick_area = new Rect(0, 0, screen_w * 0.5f, screen_h - (256));
    left_stick_center = Vector2.zero;

    right_stick_area = new Rect((screen_w * 0.5f), 0, screen_w * 0.5f, screen_h - (256));
    right_stick_center = Vector2.zero;

    Right_Stick_Button = GameObject.Find("Right_Stick_Button");
    Left_Stick_Button = GameObject.Find("Left_Stick_Button");

    GameObject livesRef = GameObject.Find("Player_Lives");
    Lives = (GUITexture)livesRef.GetComponent(typeof(GUITexture));

    SetPlayerLives();
       
    GameObject scoreRef = GameObject.Find("score");
    score = (GUIText)scoreRef.GetComponent(typeof(GUIText));  
    
    GameObject highscoreRef = GameObject.Find("highscore");
    highscore = (GUIText)highscoreRef.GetComponent(typeof(GUIText));    
    
    GameObject bulletRef = GameObject.Find("bullet_time");
    bullet_time = (GUIText)bulletRef.GetComponent(typeof(GUIText));    
    
    GameObject countdownRef = GameObject.Find("countdown");
    countdown = (GUIText)countdownRef.GetComponent(typeof(GUIText));   
    
    GameObject fpsRef = GameObject.Find("fps");
    fps = (GUIText)fpsRef.GetComponent(typeof(GUIText));    
	if(fps_state == 1)fps.text = "";
    timeleft = updateInterval;
    
    GameObject msgRef = GameObject.Find("msg");
    msg = (GUIText)msgRef.GetComponent(typeof(GUIText));    
	if(GameEngine.msg_state == 0)msg.text = "";
        
    // Double taps are ignored for the first second after Start, so a tap carried over from the
    // previous screen cannot pause or restart at once.
    doubletap_timeout = Time.time + 1.0f;
  }
    

    public void Update () 
    {

    // check double tap 
    if(doubletap_enabled == 0)
        if(Time.time >= doubletap_timeout)
            doubletap_enabled = 1;
                
    // When bullet time runs out while the shield is up, both are switched off here rather than
    // waiting for another shake.
    if(GameEngine.shield_activated == 1)
        if(GameEngine.bullet_time_remaining <= 0)
            {
        GameEngine.shield_activated = 0;
            GameEngine.instance.ExitBulletTime(); 
        GameEngine.instance.DeactivateShield();
            }
            
            
     if((GameEngine.bullet_time_remaining >= 0)&&(GameEngine.player_ship_alive == 1))
        {            
            shake_accel = Input.acceleration;
            sx = shake_accel.x; // save copy of raw component data
            sy = shake_accel.y; // save copy of raw component data
            sz = shake_accel.z; // save copy of raw component data
            // Magnitude of the accelerometer vector in g; a device lying still reads about 1, so
            // only a real shake reaches the 1.5 threshold.
            shake_intensity = Mathf.Sqrt(sx*sx + sy*sy + sz*sz); // distance from vector's x y z to 0
            if(Time.time >= shake_delay)
                if(shake_intensity >= kEraseAccelerationThreshold)
                {
                    // Half-second lockout so one shake, which spans several frames above
                    // threshold, toggles bullet time only once.
                    shake_delay = Time.time + 0.5f;
                    ToggleBulletTime();
                }
        }    
            
	if(doubletap_enabled == 1){
    if(GameEngine.game_over == 1)
        {
        for (int doubletap_game_over = 0; doubletap_game_over < Input.touchCount; ++doubletap_game_over)
            if (Input.GetTouch(doubletap_game_over).tapCount == 2)
                {
               // On the game-over screen a double tap restarts, and the lives icon is refreshed
               // because NewGame may change GameEngine.lives.
               GameEngine.instance.NewGame();
               SetPlayerLives();
                }
                
        }
    
    
    else
            {
        for (int doubletap = 0; doubletap < Input.touchCount; ++doubletap)
            {
            Touch touchdt = Input.GetTouch(doubletap) ;
            // Only one pause check may be pending; the flag is set inside the coroutine, so it
            // blocks further starts once a tap lands in the pause strip.
            if(pause_button_down == false)
                if(touchdt.tapCount == 2)
                    StartCoroutine(CheckPauseButton(touchdt));
            }
        }
     }
    
    
    /// loop through all tracker3s and update their maps
    foreach(Touchtracker3 tracker3 in tracker3s) tracker3.Clean();
    
    /// loop thourgh all Touches
    for(int nTouch=0; nTouch<Input.touches.Length; nTouch++) 
    {
        /// given a touch, have we already seen it, or is it new
        Touchtracker3 tracker = (Touchtracker3)tracker3Lookup[ Input.touches[nTouch].fingerId] ;
        
        // Known fingers only drive a stick they already own; grabbing a stick happens only on the
        // first frame a finger is seen.
        if(tracker != null) //it's an existing tracker3 - update it!
        {
			tracker.Update(Input.touches[nTouch]);
      if((left_stick_down == true)&&(left_stick_touch_ID == tracker.fingerId))
        UpdateLeftStick(Input.touches[nTouch]);
                 
      if((right_stick_down == true)&&(right_stick_touch_ID == tracker.fingerId))
        UpdateRightStick(Input.touches[nTouch]);      
		}
		else  // It's a new Touch4! - BEGIN TRACKING IT
		{
			// A new finger may claim either free stick, but the stick areas do not overlap, so it
			// ends up on at most one.
			tracker = BeginTracking(Input.touches[nTouch]);
            
            if(left_stick_down == false)
                CheckLeftStick(Input.touches[nTouch]);
              
            if(right_stick_down == false)
                CheckRightStick(Input.touches[nTouch]);
                		}
	}
	
	/// Post Update
	/// Clean up
	/// Delete all Touches that do not exist
	ArrayList tracker_kill = new ArrayList();
	// Trackers that Clean left unset were not refreshed by any touch this frame, so their finger
	// has lifted.
	foreach(Touchtracker3 tracker3 in tracker3s)
	{
		if(!tracker3.isDirty)
		{
			tracker_kill.Add(tracker3);
		}
	}
	
	// Removal happens after the scan because tracker3s cannot be modified while it is being
	// enumerated.
	foreach(Touchtracker3 to_kill in tracker_kill)
	{
		EndTracking(to_kill);
		// Releasing a stick is tied to its finger disappearing, not to a touch phase, so a lifted
		// finger always frees its stick.
		if((left_stick_down)&&(left_stick_touch_ID == to_kill.fingerId))
            LeftStickUp();
         
        if((right_stick_down)&&(right_stick_touch_ID == to_kill.fingerId))
            RightStickUp();
    }
    
    score.text = ".score/ " + GameEngine.score;
 	bullet_time.text = GameEngine.bullet_time_remaining.ToString("f2");
	if((GameEngine.data_shield_disabled == 1)&&(GameEngine.countdown_remaining > 0))
	countdown.text = GameEngine.countdown_remaining.ToString("f2");
	else countdown.text = "";
	
 // A stored high score of 0 is treated as none, and 10000 is shown as the target instead.
 if(GameEngine.player_highscore != 0) 
    highscore.text = ".hs/ " + GameEngine.player_highscore;
 else highscore.text = ".hs/ 10000";
    

if(GameEngine.msg_state == 1) msg.text = GameEngine.msg;
else msg.text = "";

	if(fps_state == 1)
	{
        timeleft -= Time.deltaTime;
        // Sums timeScale divided by deltaTime per frame and averages it over updateInterval; in
        // slow motion the reading is scaled by timeScale.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        if( timeleft <= 0.0f ) { 
            fps.text = "" + (accum/frames).ToString("f2"); 
            timeleft = updateInterval; 
            accum     = 0.0f; 
            frames     = 0; 
        }
    }
} // update
    
/// Dual Stick Methods    
    public void CheckLeftStick(Touch touch)
    {
        // Sticks can only be grabbed once the player ship has spawned.
        if((left_stick_down == false)&&(GameEngine.player_ship_spawned == 1))
        {
            left_stick_down = CheckTriggerArea(touch.position, left_stick_area);
            if(left_stick_down)
                {
                left_stick_touch_ID = touch.fingerId;
                left_stick_center = new Vector2(touch.position.x, touch.position.y);
                // Converts the touch to a world point 35 units in front of the main camera so the
                // stick graphic appears under the finger.
                touch_3DL = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 35));
                Left_Stick_Transform.position = touch_3DL;
                
                Left_Stick_UI.renderer.enabled = true;  
                Left_Stick_Button.SetActiveRecursively(false);  
                        
                // A fresh grab starts from rest until the first UpdateLeftStick call.
                output_accel_x = 0;
                output_accel_y = 0;
            }
        }
    }
    
		public void CheckRightStick(Touch touch)
    {
        if((right_stick_down == false)&&(GameEngine.player_ship_spawned == 1))
        {
            right_stick_down = CheckTriggerArea(touch.position, right_stick_area);
            if(right_stick_down)
                {
                right_stick_touch_ID = touch.fingerId;
                right_stick_center = new Vector2(touch.position.x, touch.position.y);
                touch_3DR = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 35));
                Right_Stick_Transform.position = touch_3DR;
                
                Right_Stick_UI.renderer.enabled = true;   
                Right_Stick_Button.SetActiveRecursively(false);              
                
                fire = 0;
                
            }
        }
    }

  public void UpdateLeftStick(Touch touch)
    {	
        // based on touch position - left_stick_center (global)
        // cap X and Y max/min
        xl_dist = Mathf.Clamp(( touch.position.x - left_stick_center.x), -128, 128);
        yl_dist = Mathf.Clamp(( touch.position.y - left_stick_center.y), -128, 128);
    
        // Offsets of 1 pixel or less count as zero to absorb jitter; otherwise 80 pixels gives
        // full output, e.g. 40 pixels maps to 0.5.
        if(Mathf.Abs(xl_dist) > 1)
            output_accel_x = Mathf.Clamp((xl_dist * 0.0125f), -1.0f, 1.0f);
        else
            output_accel_x = 0;
            
        if(Mathf.Abs(yl_dist) > 1)    
            output_accel_y = Mathf.Clamp((yl_dist * 0.0125f), -1.0f, 1.0f);
        else
            output_accel_y = 0;
        
        l_coord = touch.position - left_stick_center;
        // Atan2 with x first measures the angle from straight up, clockwise positive; negating it
        // gives the counter-clockwise Z rotation Unity uses.
        l_angle = Mathf.Atan2(l_coord.x, l_coord.y) * Mathf.Rad2Deg;
    
        // Only a single wrap is applied; Atan2 output already lies within -180..180 so the 360
        // bounds never clip it.
        output_rotation_angle = ClampAngle( l_angle*-1 , min_x, max_x); // output as an euler angle to the ship, bound 360
        // ship rotation input now an Euler angle - single transforms now ( player_container.updateRotation )
        Left_Stick_Transform.eulerAngles = new Vector3(0,0,output_rotation_angle);
        
    }
    
    public void UpdateRightStick(Touch touch)
    {	
        
        r_center_point = new Vector2(right_stick_center.x, right_stick_center.y); 
        r_coord = touch.position - r_center_point;            // remove center x,z and orient mouse_coord as seen by the orbit cam
        xr_dist = touch.position.x - right_stick_center.x;
        yr_dist = touch.position.y - right_stick_center.y;  
            
        r_angle = Mathf.Atan2(r_coord.x, r_coord.y) * Mathf.Rad2Deg;

        // Firing starts only once the finger moves, because fire stays 0 from the grab until the
        // first update.
        output_fire_angle = ClampAngle(r_angle*-1, min_x, max_x); // bound 360
        fire = 1; // used as a binary on/off right now
                       
        Right_Stick_Transform.eulerAngles = new Vector3(0,0,output_fire_angle);
    }
    
    public void LeftStickUp()
    {
        left_stick_down = false;
        left_stick_touch_ID = -1;
        Left_Stick_UI.renderer.enabled = false;
        Left_Stick_Button.SetActiveRecursively(true);  
        output_accel = 0;
        output_accel_x = 0;
        output_accel_y = 0;
    }
    
    public void RightStickUp()
    {
        right_stick_down = false;
        right_stick_touch_ID = -1;
        Right_Stick_UI.renderer.enabled = false;
        Right_Stick_Button.SetActiveRecursively(true);  
        // 999 lies outside every real angle and acts as the reset signal for the gun's aim.
        output_fire_angle = 999; //999 input to gunscript to reset angle ( bullets fire from hips now )
        fire = 0;
    }
    
public void ToggleBulletTime()
    {
        if(GameEngine.player_bullettime_enabled == 1)
            if(GameEngine.shield_activated == 0)
            {
            GameEngine.instance.EnterBulletTime(GameEngine.bullet_time_remaining); 
            GameEngine.instance.ActivateShield();
            }
            else
            {
            GameEngine.instance.ExitBulletTime(); 
            GameEngine.instance.DeactivateShield();
            GameEngine.shield_activated = 0;
            }
    }

    public IEnumerator CheckPauseButton(Touch touch)
    {
        if((pause_button_down == false)&&(GameEngine.player_ship_spawned == 1)&&(game_paused == 0))
        {
            pause_button_down = CheckTriggerArea(touch.position, pause_button_area);
            if((pause_button_down == true)&&(game_paused == 0))
            {
                game_paused = 1;
                // Short delay before the pause menu appears; timeScale is still running, so
                // WaitForSeconds still completes.
                yield return new WaitForSeconds(0.125f);            
                newMenu = Instantiate(UI_Pause_Menu, Vector3.zero, Quaternion.identity) as GameObject;
                AudioController.instance.PauseMusic();
                // Freezes gameplay; whatever resumes must restore timeScale, since this controller
                // destroys itself next.
                Time.timeScale = 0; // pause the game
                Deactivate(1);
                
                
                enabled = false; // shut me down
                // The controller is removed on pause, so resuming requires a new controller
                // instance.
                Destroy(this.gameObject);
                
            }
            else
            {
                pause_button_down = false; 
            }
        }    
    }

    public void Kill_Controller()
    {
        Deactivate(0);
        enabled = false; // shut me down
        Destroy(this.gameObject);
    }
 
    public Touchtracker3 BeginTracking(Touch touch)
    {
        Touchtracker3 tracker3 = new Touchtracker3(touch);
        tracker3s.Add(tracker3);
        tracker3Lookup[touch.fingerId] = tracker3;
        return tracker3;
    }
        
    public void EndTracking(Touchtracker3 tracker3)
    {
        tracker3s.Remove(tracker3);
        // The entry is set to null rather than removed, and the lookup in Update treats null as an
        // unseen finger.
        tracker3Lookup[tracker3.fingerId] = null;
    }
    
    public bool CheckTriggerArea(Vector2 touchPosition, Rect trigger)
    {
        return trigger.Contains(touchPosition);   
    }
    
    public void Deactivate(int _mode)
    {
        left_stick_down = false;
        left_stick_touch_ID = -1;        
        Left_Stick_UI.renderer.enabled = false;
        right_stick_down = false;
        right_stick_touch_ID = -1;        
        Right_Stick_UI.renderer.enabled = false;
            
        // Mode 0, used by Kill_Controller, ends bullet time and the shield; mode 1, used for
        // pause, keeps the shield and only clears slow_motion.
        if((GameEngine.shield_activated == 1)&&(_mode == 0))
            {
            GameEngine.instance.ExitBulletTime(); 
            GameEngine.instance.DeactivateShield();
            GameEngine.shield_activated = 0;
            GameEngine.ship_cloaked = 0; // stealth
            }
        
        if((GameEngine.shield_activated == 1)&&(_mode == 1))
        GameEngine.slow_motion = 0; // slowmo when paused
        
        output_accel = 0;
        output_accel_x = 0;
        output_accel_y = 0;
        output_rotation = 0;
        output_rotation_angle = 0;
        fire = 0;
        // Unlike RightStickUp this sets 0, not the 999 reset value.
        output_fire_angle = 0;
    }
    
    public void SetPlayerLives()
    {
        int lives = GameEngine.lives; 
        switch (lives)
            {
            case 0: Lives.texture = lives_0; break;
            case 1: Lives.texture = lives_1; break;
            case 2: Lives.texture = lives_2; break;
            case 3: Lives.texture = lives_3; break;
            }
        // Any count of 4 or more shares the lives_4 icon; negative counts leave the icon
        // unchanged.
        if(GameEngine.lives >= 4)
            Lives.texture = lives_4;
    }
    
    public void Kill_HUD() {
          Destroy(this.gameObject);
        }
    
    
    public float ClampAngle (float angle, float min, float max) {
        // Wraps once by a full turn, so inputs beyond plus or minus 720 can still be clipped by
        // the clamp.
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        return Mathf.Clamp (angle, min, max);
        }
        
        
} // class
