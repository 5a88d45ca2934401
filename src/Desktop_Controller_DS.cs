/*
 * Each frame, reads the keyboard axes, mouse position and buttons into static fields that other
 * code reads, and rewrites the HUD texts from static state on GameEngine and Ship_Controller.
 * Start looks up every HUD object by name, so those objects must exist before Update first runs.
 * Fire2 or Space toggles bullet time and the shield together through GameEngine. A "p" key press
 * or a click in the pause area runs PauseGame, which spawns the pause menu, stops time, zeroes the
 * outputs through Deactivate and destroys this object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Desktop_Controller_DS : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the first instance found if still unset, and cleared on quit.
	/// </summary>
	public static Desktop_Controller_DS output;
	public static float input_accel;//accumulative measure of acceleration
	public static float output_accel;//current acceleration distance
	public static float output_accel_rate;//acceleration per second
	public static float output_accel_x;//x vector
	public static float output_accel_y;//y vector
	public static float input_rotation;////accumulative measure of rotation
	public static float output_rotation;//current rototion angle
	public static float output_rotation_angle;
	/// <summary>
	/// Set to 1 only while Fire1 is held; reset to 0 by Deactivate.
	/// </summary>
	public static int fire;//shots
	private float _angle;
	private int pause_button_touch_ID = -1;
	private float UI_scale = 1f;
	/// <summary>
	/// Compared against Input.mousePosition, whose origin is bottom-left, so this rect covers the
	/// top-right corner.
	/// </summary>
	private Rect pause_button_area;
	/// <summary>
	/// Latched true when a click lands in the pause area, which starts a pause.
	/// </summary>
	private bool pause_button_down = false;
	private int shield_activated = 0;
	public static GameEngine global = GameEngine.instance;//shared global game engine instance
	private GUITexture Lives;
	public Texture2D lives_0;
	public Texture2D lives_1;
	public Texture2D lives_2;
	public Texture2D lives_3;
	public Texture2D lives_4;
	public GUISkin csrSkin;
	//gui vars
	public float gui_ratio;
	public float screen_w;
	public float screen_h;
	public Vector3 gui_scale = Vector3.zero;
	public int layout_left = 50;
	public int headline_height = 260;
	GUIText score;
	GUIText highscore;
	GUIText bullet_time;
	GUIText countdown;
	GUIText fps;
	GUIText msg;
	GUIText objective;
	GUIText shield;
	GUIText achievement;
	GUIText achievement_name;
	GameObject _achievement_bg;
	private float shield_percent;
	private float shield_percent_counting;
	private Transform objectiveTransform;
	/// <summary>
	/// Seconds between FPS readouts.
	/// </summary>
	public float updateInterval = 0.5f;
	/// <summary>
	/// 1 turns the FPS counter on.
	/// </summary>
	private int fps_state = 1;
	private float accum = 0;// FPS accumulated over the interval
	private float frames = 0;//Frames drawn over the interval
	private float timeleft;//Left time for current interval
	/// <summary>
	/// Becomes 1 when PauseGame starts, which blocks CheckPauseButton from starting another pause.
	/// </summary>
	private int game_paused = 0;
	public GameObject UI_Pause_Menu;
	public GameObject UI_God_Menu;
	private GameObject newMenu;
	private float min_x = -360.0f;//min rotation x
	private float max_x = 360.0f;
	private float min_y = -60.0f;//min rototion persepctive y
	private float max_y = 60.0f;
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
	private float click_delay;//prevents accidental double click
	void Awake()
	{
		if (!output) output = (Desktop_Controller_DS)FindObjectOfType(typeof(Desktop_Controller_DS));
		screen_w = Screen.width;
		screen_h = Screen.height;
		// Scales the GUI against a 960 pixel wide layout, for example 1920 / 960 = 2.
		gui_ratio = screen_w / 960;
		gui_scale = new Vector3(gui_ratio, gui_ratio, 1);
	}
	void OnApplicationQuit()
	{
		// Drops the static reference so it no longer points at this instance after quit.
		output = null;
	}
	void Start()
	{
		UI_scale = 2f;
		// On a 960x640 screen this gives a rect at (840, 560) sized 120x80.
		pause_button_area = new Rect(screen_w - (screen_w * 0.125f), screen_h - (screen_h * 0.125f), (screen_w * 0.125f), (screen_h * 0.125f));
		GameObject lives_obj = GameObject.Find("Player_Lives");
		// Each Find below expects the named object in the scene; if one is absent, Find returns
		// null and the GetComponent call on it throws.
		Lives = (GUITexture)lives_obj.GetComponent(typeof(GUITexture));
		// Needs Lives to be assigned first.
		SetPlayerLives();
		GameObject score_obj = GameObject.Find("score");
		score = (GUIText)score_obj.GetComponent(typeof(GUIText));
		GameObject highscore_obj = GameObject.Find("highscore");
		highscore = (GUIText)highscore_obj.GetComponent(typeof(GUIText));
		GameObject bullet_time_obj = GameObject.Find("bullet_time");
		bullet_time = (GUIText)bullet_time_obj.GetComponent(typeof(GUIText));
		GameObject countdown_obj = GameObject.Find("countdown");
		countdown = (GUIText)countdown_obj.GetComponent(typeof(GUIText));
		GameObject objective_obj = GameObject.Find("objective");
		objective = (GUIText)objective_obj.GetComponent(typeof(GUIText));
		objectiveTransform = objective_obj.transform;
		GameObject shield_obj = GameObject.Find("shield_percent");
		shield = (GUIText)shield_obj.GetComponent(typeof(GUIText));
		GameObject achievement_obj = GameObject.Find("achievement");
		achievement = (GUIText)achievement_obj.GetComponent(typeof(GUIText));
		GameObject achievement_name_obj = GameObject.Find("achievement_name");
		achievement_name = (GUIText)achievement_name_obj.GetComponent(typeof(GUIText));
		_achievement_bg = GameObject.Find("achievement_bg");
		// Kept hidden until Update sees an achievement to show.
		_achievement_bg.SetActiveRecursively(false);
		GameObject fps_obj = GameObject.Find("fps");
		fps = (GUIText)fps_obj.GetComponent(typeof(GUIText));
		if (fps_state == 1) fps.text = string.Empty;
		timeleft = updateInterval;
		GameObject msg_obj = GameObject.Find("msg");
		msg = (GUIText)msg_obj.GetComponent(typeof(GUIText));
		if (GameEngine.msg_state == 0) msg.text = string.Empty;
		
		achievement.text = string.Empty;
	}
	void Update()
	{
		// Ends bullet time and the shield together once bullet time runs out.
		if (GameEngine.shield_activated == 1 && (GameEngine.bullet_time_remaining <= 0))
		{
			GameEngine.shield_activated = 0;
			GameEngine.instance.ExitBulletTime();
			GameEngine.instance.DeactivateShield();
		}
		// Raw axes give -1, 0 or 1 for keys, with no smoothing.
		float accelX = Input.GetAxisRaw("Horizontal");//keyboard input
		float accelY = Input.GetAxisRaw("Vertical");
		output_accel_x = accelX;//keyboard input
		output_accel_y = accelY;
		// Degrees from straight up around the screen centre: 0 above, 90 to the right, -90 to the
		// left, ±180 below.
		float mouse_angle = Mathf.Atan2(Input.mousePosition.x - Screen.width * 0.5f, Input.mousePosition.y - Screen.height * 0.5f) * Mathf.Rad2Deg;
		output_rotation_angle = mouse_angle;//mouse rotation
		if (Input.GetButton("Fire1")) fire = 1;//mouse buttons
		else fire = 0;
		// The click delay guards both Fire2 and the Space key.
		if ((Input.GetButtonDown("Fire2") || Input.GetKeyDown( KeyCode.Space )) && Time.time >= click_delay)
		{
			ToggleBulletTime();
			// Blocks another toggle for 0.125 seconds of game time, counted from this press.
			click_delay = 0.125f + Time.time;
		}
		if (Input.GetMouseButtonDown(0)) CheckPauseButton(Input.mousePosition);//touch screen iOS pause
		if (Input.GetKeyDown("p")) StartCoroutine(PauseGame());
		// Moves the shown percent one step per frame toward the real one, so the readout counts;
		// dropping from 80 to 75 takes five frames, and the value stays within 0 to 100.
		if (Ship_Controller.show_shield_damage == 1 || Ship_Controller.show_shield_recharge == 1)
		{
			if (Ship_Controller.shield_start_percent > Ship_Controller.shield_percent)
			{
				 Ship_Controller.shield_start_percent -= 1;
				 if (Ship_Controller.shield_start_percent <= 0) Ship_Controller.shield_start_percent = 0;
			 }
			 
			if (Ship_Controller.shield_start_percent < Ship_Controller.shield_percent)
			{
				Ship_Controller.shield_start_percent +=1;
				if (Ship_Controller.shield_start_percent == Ship_Controller.shield_percent) Ship_Controller.shield_start_percent = Ship_Controller.shield_percent;
			}
			if (Ship_Controller.shield_start_percent >= 100) Ship_Controller.shield_start_percent = 100;
			if (Ship_Controller.shield_start_percent <= 0) Ship_Controller.shield_start_percent = 0;
			shield.text = "[ shield." + Ship_Controller.shield_start_percent + "% ]";
		}
		else
		{
			shield.text = string.Empty;
		}
		if (GameEngine.show_objective == 1 && GameEngine.objective_percent > 0)
		{
			// Places the text 0.1 units to the right of the objective position, keeping its own z.
			objectiveTransform.position = new Vector3(GameEngine.objective_position.x, GameEngine.objective_position.y, objectiveTransform.position.z) + new Vector3(0.1f, 0, 0);
			objective.text = string.Empty + GameEngine.objective_percent;
		}
		else
		{
			objective.text = string.Empty;
		}
		score.text = string.Empty + GameEngine.score;
		// Shield percent, then bullet time left to two decimals.
		bullet_time.text = Ship_Controller.shield_percent + " _ " + GameEngine.bullet_time_remaining.ToString("f2");
		if (GameEngine.data_shield_disabled == 1 && GameEngine.countdown_remaining > 0)
		{
			countdown.text = GameEngine.countdown_remaining.ToString("f2");
		}
		else countdown.text = string.Empty;
		
		// A zero highscore shows 10000 instead.
		if (GameEngine.player_highscore != 0) highscore.text = string.Empty + GameEngine.player_highscore;
		else highscore.text = "10000";
		if (GameEngine.msg_state == 1) msg.text = GameEngine.msg;
		else msg.text = string.Empty;
		if (GameEngine.display_achievement == 1)
		{
			// The active check avoids reactivating the hierarchy every frame.
			if (!_achievement_bg.active) _achievement_bg.SetActiveRecursively(true);
			// Follows the rig each frame at an offset of (0, -15, -20).
			_achievement_bg.transform.position = GameEngine.rigTransform.position + new Vector3(0, -15, -20);
			achievement.text = "achievement_unlocked /";
			achievement_name.text = GameEngine.display_achievement_name;
		}
		else
		{
			if (_achievement_bg.active) _achievement_bg.SetActiveRecursively(false);
			achievement.text = string.Empty;
			achievement_name.text = string.Empty;
		}
		/* FPS counter */
		if (fps_state == 1)
		{
			// Dividing timeScale by the scaled deltaTime gives frames per real second even in slow
			// motion; at scale 1 and 0.02 s frames each frame adds 50, so 25 frames give 1250 / 25
			// = 50.
			timeleft -= Time.deltaTime;
			accum += Time.timeScale / Time.deltaTime;
			++frames;
			if( timeleft <= 0.0 )
			{
				fps.text = string.Empty + (accum / frames).ToString("f2");
				timeleft = updateInterval;
				accum = 0;
				frames = 0;
			}
		}
	}
	/// <summary>
	/// Does nothing unless GameEngine.player_bullettime_enabled is 1. It enters only when the
	/// shield is off and time remains; in every other case it exits. GameEngine.shield_activated is
	/// cleared here on exit, but the entry branch does not set it.
	/// </summary>
	public virtual void ToggleBulletTime()
	{
		if (GameEngine.player_bullettime_enabled == 1)
		{
			if (GameEngine.shield_activated == 0 && GameEngine.bullet_time_remaining > 0)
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
	}
	/// <summary>
	/// Ignored while a press is latched, the ship is not spawned, or the game is paused; a click
	/// outside the area resets the latch.
	/// </summary>
	public virtual void CheckPauseButton(Vector2 touch)
	{
		if (pause_button_down == false && GameEngine.player_ship_spawned == 1 && game_paused == 0)
		{
			pause_button_down = CheckTriggerArea(touch, pause_button_area);
			if (pause_button_down && game_paused == 0) StartCoroutine(PauseGame());
			else
			{
				pause_button_down = false;
			}
		}
	}
	public virtual IEnumerator PauseGame()
	{
		game_paused = 1;
		// WaitForSeconds runs on scaled time, so this wait must come before timeScale is set to 0,
		// or it would never finish.
		yield return new WaitForSeconds(0.125f);
		newMenu = (GameObject)Instantiate(UI_Pause_Menu, Vector3.zero, Quaternion.identity);
		AudioController.instance.PauseMusic();
		Time.timeScale = 0;
		// Mode 1 zeroes the outputs but leaves bullet time running.
		Deactivate(1);
		enabled = false;
		Destroy(gameObject);
	}
	/// <summary>
	/// Like a pause without the menu, but mode 0 also ends bullet time, the shield and the cloak.
	/// </summary>
	public virtual void Kill_Controller()
	{
		Deactivate(0);
		enabled = false;
		Destroy(gameObject);
	}
	public virtual bool CheckTriggerArea(Vector2 touchPosition, Rect trigger)
	{
		return trigger.Contains(touchPosition);
	}
	/// <summary>
	/// Mode 0 fully ends an active shield; mode 1 only clears slow_motion. Both modes zero every
	/// movement, rotation and fire output.
	/// </summary>
	public virtual void Deactivate(int _mode)
	{
		if (GameEngine.shield_activated == 1 && _mode == 0)
		{
			GameEngine.instance.ExitBulletTime();
			GameEngine.instance.DeactivateShield();
			GameEngine.shield_activated = 0;
			GameEngine.ship_cloaked = 0;
		}
		if (GameEngine.shield_activated == 1 && _mode == 1) GameEngine.slow_motion = 0;
		output_accel = 0;
		output_accel_x = 0;
		output_accel_y = 0;
		output_rotation = 0;
		output_rotation_angle = 0;
		fire = 0;
	}
	/// <summary>
	/// Picks the texture for 0 to 3 lives, and lives_4 for 4 or more; a negative count leaves the
	/// texture unchanged.
	/// </summary>
	public virtual void SetPlayerLives()
	{
		int current_lives = GameEngine.lives;
		if (current_lives == 0)//sets the image of the life counter
		{
			Lives.texture = lives_0;
		}
		else if (current_lives == 1)
		{
			Lives.texture = lives_1;
		}
		else if (current_lives == 2)
		{
			Lives.texture = lives_2;
		}
		else if (current_lives == 3)
		{
			Lives.texture = lives_3;
		}
		if (GameEngine.lives >= 4) Lives.texture = lives_4;
	}
	public virtual void Kill_HUD()
	{
		Destroy(gameObject);
	}
	/// <summary>
	/// Wraps the angle by 360 at most once and then clamps it: 400 becomes 40 and -370 becomes -10
	/// before the clamp.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
