/*
 * Turns multi-touch input into ship controls and keeps the HUD text and images current every
 * frame. TouchTracker records one finger by fingerId, and Update uses a clean-then-mark pass so
 * that fingers missing from Input.touches become stale and release whatever control they held.
 * Only a newly seen finger can claim the analog stick, thrust, fire or shield area, and each
 * claimed control then follows that one finger until it lifts. Results go out through public
 * static fields and GameEngine calls, while device shakes, double taps and the shield button drive
 * bullet time, pausing and restarting.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;


[System.Serializable]
public class TouchTracker
{
	public int fingerId;
	public int ID;
	public Touch touch;
	/// <summary>
	/// Set by Update and cleared by Clean; a tracker still clear after the frame's touches are
	/// processed is treated as a lifted finger.
	/// </summary>
	public bool isDirty;
	public Touch firstTouch;

	public TouchTracker(Touch firstTouch)
	{
		ID = firstTouch.fingerId;
		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		// Calling Update here marks a new tracker dirty, so it is not taken for stale in the same
		// frame it was created.
		Update(firstTouch);
	}

	public virtual void Begin()
	{
	}

	public virtual void Update(Touch touch)
	{
		this.touch = touch;
		isDirty = true;
	}

	public virtual void Clean()
	{
		isDirty = false;
	}

}
[System.Serializable]
public class Analog_Controller_Final : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the controller found in the scene and cleared on application quit.
	/// </summary>
	public static Analog_Controller_Final output;
	public static float input_accel;
	public static float output_accel;
	/// <summary>
	/// Per-frame step added to output_accel while thrust is held; set in Start.
	/// </summary>
	public static float output_accel_rate;
	public static float input_rotation;
	public static float output_rotation;
	public static float output_strafe_hz;
	public static float output_strafe_v;
	public static int fire;
	/// <summary>
	/// Each *_touch_ID field holds the fingerId that owns that control, or -1 when no finger owns
	/// it.
	/// </summary>
	private int thrust_button_touch_ID = -1;
	private int fire_button_touch_ID = -1;
	private int shield_button_touch_ID = -1;
	private int pause_button_touch_ID = -1;
	private bool left_stick_down;
	private Rect left_stick_area;
	/// <summary>
	/// Screen position where the stick finger first touched; UpdateAnalogStick measures horizontal
	/// drift from it.
	/// </summary>
	private Vector2 left_stick_center;
	private int left_stick_touch_ID = -1;
	/// <summary>
	/// Press point of the thrust finger; only its y is used, by ThrustDown.
	/// </summary>
	private Vector2 right_stick_center;
	private GameObject analogStick;
	private Transform stickTransform;
	private GameObject analogDropStick;
	private Transform analogDropStickTransform;
	private GameObject analogStickMarker;
	private Transform markerTransform;
	private GameObject analogStickGFX;
	private Vector3 touch_3D;
	private int braking;
	private int brake_counter;
	private Rect thrust_button_area;
	private Rect fire_button_area;
	private Rect shield_button_area;
	private Rect pause_button_area;
	private bool thrust_button_down;
	private bool fire_button_down;
	private bool shield_button_down;
	private int shield_activated;
	private bool pause_button_down;
	private GUITexture Fire_Button;
	public Texture2D fire_button_off;
	public Texture2D fire_button_on;
	private GUITexture Shield_Button;
	public Texture2D shield_button_off;
	public Texture2D shield_button_on;
	private Transform shipTransform;
	private Ship_Controller shipFunctions;
	private int ship_linked;
	private GUITexture Lives;
	public Texture2D lives_0;
	public Texture2D lives_1;
	public Texture2D lives_2;
	public Texture2D lives_3;
	public Texture2D lives_4;
	private GUIText score;
	private GUIText highscore;
	private GUIText bullet_time;
	private GUIText countdown;
	private GUIText fps;
	private GUIText msg;
	/// <summary>
	/// Seconds between FPS readouts.
	/// </summary>
	public float updateInterval = 0.5F;
	private int fps_state = 1;
	private float accum;
	private float frames;
	private float timeleft;
	private int game_paused;
	private int doubletap_enabled;
	/// <summary>
	/// Time.time after which double taps are honoured.
	/// </summary>
	private float doubletap_timeout;
	public GameObject UI_Pause_Menu;
	public GameObject UI_God_Menu;
	private GameObject newMenu;
	/// <summary>
	/// Magnitude of Input.acceleration, in g, that counts as a shake.
	/// </summary>
	private float kEraseAccelerationThreshold = 1.5F;
	private Vector3 shake_accel = Vector3.zero;
	private float sx;
	private float sy;
	private float sz;
	private float shake_intensity;
	/// <summary>
	/// Time.time before which another shake is ignored.
	/// </summary>
	private float shake_delay;
 public ArrayList trackers = new ArrayList();
	/// <summary>
	/// trackers lets every tracker be cleaned and scanned each frame; trackerLookup maps fingerId
	/// to its tracker, and an ended finger's entry is set to null, which reads the same as a
	/// missing key.
	/// </summary>
	public Hashtable trackerLookup = new Hashtable();

	public static GameEngine global = GameEngine.instance;
	public virtual void Awake()
	{
		if (!output)
		{
			output = (Analog_Controller_Final) FindObjectOfType(typeof(Analog_Controller_Final));
		}
		Input.multiTouchEnabled = true;
	}

	public virtual void OnApplicationQuit()
	{
		output = null;
	}

	public virtual void Start()
	{
		output_accel_rate = 0.25F;
		// Areas are in screen pixels with the origin at the bottom-left, as Touch.position uses;
		// the thrust area spans x 320 to 480 and y 70 to 290, beside the stick area at x 0 to 320,
		// and the five areas do not overlap.
		thrust_button_area = new Rect(320, 70, 160, 220);
		GameObject fire_btn = GameObject.Find("Fire_Button");
		Fire_Button = (GUITexture) fire_btn.GetComponent(typeof(GUITexture));
		fire_button_area = new Rect(355, 0, 125, 70);
		GameObject shield_btn = GameObject.Find("Shield_Button");
		Shield_Button = (GUITexture) shield_btn.GetComponent(typeof(GUITexture));
		shield_button_area = new Rect(0, 0, 70, 70);
		// The pause strip lies along the top, y 290 to 320, and is tested only for double taps.
		pause_button_area = new Rect(0, 290, 480, 30);
		left_stick_area = new Rect(0, 70, 320, 220);
		analogStick = GameObject.Find("Analog_Stick");
		stickTransform = analogStick.transform;
		analogDropStick = GameObject.Find("Analog_Drop_Stick");
		analogDropStick.renderer.enabled = false;
		analogDropStickTransform = analogDropStick.transform;
		analogStickMarker = GameObject.Find("Analog_Stick_Marker");
		markerTransform = analogStickMarker.transform;
		analogStickGFX = GameObject.Find("Analog_Stick_GFX");
		analogStickGFX.renderer.enabled = false;
		GameObject lives_label = GameObject.Find("Player_Lives");
		Lives = (GUITexture) lives_label.GetComponent(typeof(GUITexture));
		SetPlayerLives();
		GameObject score_label = GameObject.Find("score");
		score = (GUIText) score_label.GetComponent(typeof(GUIText));
		GameObject highscore_label = GameObject.Find("highscore");
		highscore = (GUIText) highscore_label.GetComponent(typeof(GUIText));
		GameObject bullet_time_label = GameObject.Find("bullet_time");
		bullet_time = (GUIText) bullet_time_label.GetComponent(typeof(GUIText));
		GameObject countdown_label = GameObject.Find("countdown");
		countdown = (GUIText) countdown_label.GetComponent(typeof(GUIText));
		GameObject fps_label = GameObject.Find("fps");
		fps = (GUIText) fps_label.GetComponent(typeof(GUIText));
		if (fps_state == 1)
		{
			fps.text = string.Empty;
		}
		timeleft = updateInterval;
		GameObject msg_label = GameObject.Find("msg");
		msg = (GUIText) msg_label.GetComponent(typeof(GUIText));
		if (GameEngine.msg_state == 0)
		{
			msg.text = string.Empty;
		}
		// Double taps are ignored until one second after Start; Update sets doubletap_enabled once
		// this time passes.
		doubletap_timeout = Time.time + 1;
	}

	public virtual void Update()
	{
		if (doubletap_enabled == 0 && Time.time >= doubletap_timeout)
		{
			doubletap_enabled = 1;
		}
		// Once bullet time runs out, shield and bullet time are switched off together and the
		// button image reset, even if the shield finger is still down.
		if (GameEngine.shield_activated == 1 && GameEngine.bullet_time_remaining <= 0)
		{
			GameEngine.shield_activated = 0;
			Shield_Button.texture = shield_button_off;
			shield_button_down = false;
			GameEngine.instance.ExitBulletTime();
			GameEngine.instance.DeactivateShield();
		}
		if (GameEngine.bullet_time_remaining >= 0 && GameEngine.player_ship_alive == 1)
		{
			shake_accel = Input.acceleration;
			sx = shake_accel.x;
			sy = shake_accel.y;
			sz = shake_accel.z;
			// Example: a reading of (1.2, 0.9, 0) gives sqrt(1.44 + 0.81) = 1.5, which reaches the
			// threshold and toggles bullet time; shake_delay then blocks another toggle for 0.5 s.
			shake_intensity = Mathf.Sqrt(sx * sx + sy * sy + sz * sz);
			if (Time.time >= shake_delay && shake_intensity >= kEraseAccelerationThreshold)
			{
				shake_delay = Time.time + 0.5F;
				ToggleBulletTime();
			}
		}
		if (doubletap_enabled == 1)
		{
			if (GameEngine.game_over == 1)
			{
				// During game over, a second tap from any finger starts a new game and redraws the
				// lives icon.
				for (int i = 0; i < Input.touchCount; i++)
				{
					if (Input.GetTouch(i).tapCount == 2)
					{
						GameEngine.instance.NewGame();
						SetPlayerLives();
					}
				}
			}
			else
			{
				foreach (Touch tapTouch in Input.touches)
				{
					if (!pause_button_down && tapTouch.tapCount == 2)
					{
						// Runs as a coroutine because a successful pause waits 0.125 s before
						// showing the menu.
						StartCoroutine_Auto(CheckPauseButton(tapTouch));
					}
				}
			}
		}

		// Clearing every mark first is what lets the loop below re-mark only fingers still
		// present; without it no tracker would ever go stale.
		foreach (TouchTracker cleanTracker in trackers)
		{
			cleanTracker.Clean();
		}

		foreach (Touch touch in Input.touches)
		{
			// A finger never seen, or one ended earlier, yields null here and is handled as a new
			// touch.
			TouchTracker tracker = (TouchTracker) trackerLookup[touch.fingerId];
			if (tracker != null)
			{
				tracker.Update(touch);
				// A held finger only feeds the controls it already owns; shield has no per-frame
				// step because it acts once on press.
				if (left_stick_down && left_stick_touch_ID == tracker.fingerId)
				{
					UpdateAnalogStick(touch);
				}
				if (thrust_button_down && thrust_button_touch_ID == tracker.fingerId)
				{
					ThrustDown(touch);
				}
				if (fire_button_down && fire_button_touch_ID == tracker.fingerId)
				{
					FireButtonDown(touch);
				}
			}
			else
			{
				// Only a new touch may claim controls, trying each free control in turn.
				tracker = BeginTracking(touch);
				if (!left_stick_down)
				{
					CheckAnalogStick(touch);
				}
				if (!thrust_button_down)
				{
					CheckThrust(touch);
				}
				if (!fire_button_down)
				{
					CheckFireButton(touch);
				}
				if (!shield_button_down)
				{
					CheckShieldButton(touch);
				}
			}
		}

		// Stale trackers are gathered first and ended afterwards because removing from trackers
		// while enumerating it would make the ArrayList enumerator throw.
		ArrayList stale = new ArrayList();
		foreach (TouchTracker staleTracker in trackers)
		{
			if (!staleTracker.isDirty)
			{
				stale.Add(staleTracker);
			}
		}

		// Ending a tracker releases whichever controls name its fingerId, zeroing their outputs.
		foreach (TouchTracker endedTracker in stale)
		{
			EndTracking(endedTracker);
			if (left_stick_down && left_stick_touch_ID == endedTracker.fingerId)
			{
				AnalogStickUp();
			}
			if (thrust_button_down && thrust_button_touch_ID == endedTracker.fingerId)
			{
				ThrustUp();
			}
			if (fire_button_down && fire_button_touch_ID == endedTracker.fingerId)
			{
				FireButtonUp();
			}
			if (shield_button_down && shield_button_touch_ID == endedTracker.fingerId)
			{
				ShieldButtonUp();
			}
		}

		score.text = RuntimeServices.op_Addition("score ", GameEngine.score);
		bullet_time.text = GameEngine.bullet_time_remaining.ToString("f2");
		if (GameEngine.data_shield_disabled == 1 && GameEngine.countdown_remaining > 0)
		{
			countdown.text = GameEngine.countdown_remaining.ToString("f2");
		}
		else
		{
			countdown.text = string.Empty;
		}
		if (GameEngine.player_highscore != 0)
		{
			highscore.text = RuntimeServices.op_Addition(string.Empty, GameEngine.player_highscore);
		}
		else
		{
			// With no recorded high score, 10000 is shown.
			highscore.text = "10000";
		}
		if (GameEngine.msg_state == 1)
		{
			msg.text = GameEngine.msg;
		}
		else
		{
			msg.text = string.Empty;
		}
		if (fps_state == 1)
		{
			timeleft -= Time.deltaTime;
			// Each frame adds its instantaneous rate scaled by timeScale; at 60 frames per second
			// and timeScale 1 every sample is 60, so the half-second average shows 60.00, while
			// timeScale 0.5 would show 30.00.
			accum += Time.timeScale / Time.deltaTime;
			frames += 1;
			if (timeleft <= 0)
			{
				fps.text = string.Empty + (accum / frames).ToString("f2");
				timeleft = updateInterval;
				accum = 0;
				frames = 0;
			}
			
		}
		
	}

	public virtual void CheckAnalogStick(Touch touch)
	{
		if (!left_stick_down && GameEngine.player_ship_spawned == 1)
		{
			// On a hit this finger becomes the stick's owner and its press point the stick centre.
			left_stick_down = CheckTriggerArea(touch.position, left_stick_area);
			if (left_stick_down)
			{
				left_stick_touch_ID = touch.fingerId;
				left_stick_center = new Vector2(touch.position.x, touch.position.y);
				// The screen point is projected 35 units in front of the main camera so stick and
				// marker appear under the finger.
				touch_3D = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 35));
				stickTransform.position = touch_3D;
				markerTransform.position = touch_3D;
				stickTransform.rotation = Quaternion.identity;
				left_stick_center = new Vector2(touch.position.x, touch.position.y);
				analogDropStick.renderer.enabled = true;
				analogStickGFX.renderer.enabled = true;
			}
			
		}
		
	}

	public virtual void UpdateAnalogStick(Touch touch)
	{
		float x_offset = touch.position.x - left_stick_center.x;
		if (x_offset != 0)
		{
			// Example: a 1-pixel drift gives 0.5, and a drift of 2 pixels or more saturates at ±1;
			// a drift of exactly 0 keeps the previous value.
			output_rotation = x_offset * 0.5F;
			output_rotation = Mathf.Clamp(output_rotation, -1f, 1f);
		}
		Vector3 touch_3D = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 35));
		// The marker follows the finger while the stick stays at the press point.
		markerTransform.position = touch_3D;
	}

	public virtual void AnalogStickUp()
	{
		left_stick_down = false;
		left_stick_touch_ID = -1;
		// Releasing the stick zeroes rotation and both strafe outputs.
		output_rotation = 0;
		output_strafe_hz = 0;
		output_strafe_v = 0;
		analogDropStick.renderer.enabled = false;
		analogStickGFX.renderer.enabled = false;
	}

	public virtual void CheckThrust(Touch touch)
	{
		if (!thrust_button_down && GameEngine.player_ship_spawned == 1)
		{
			thrust_button_down = CheckTriggerArea(touch.position, thrust_button_area);
			if (thrust_button_down)
			{
				thrust_button_touch_ID = touch.fingerId;
				right_stick_center = new Vector2(touch.position.x, touch.position.y);
			}
			
		}
		
	}

	public virtual void ThrustDown(Touch touch)
	{
		float y_offset = touch.position.y - right_stick_center.y;
		// Dragging 25 pixels or more below the press point brakes: output_accel drops by 1 per
		// frame, reaching -1 within two frames; otherwise it rises by output_accel_rate, so from 0
		// at 0.25 it goes 0.25, 0.5, 0.75, then 1 on the fourth frame.
		if (y_offset <= -25f)
		{
			output_accel--;
			output_accel = Mathf.Clamp(output_accel, -1f, 1f);
		}
		else
		{
			output_accel += output_accel_rate;
			output_accel = Mathf.Clamp(output_accel, -1f, 1f);
		}
		
	}

	public virtual void ThrustUp()
	{
		thrust_button_down = false;
		thrust_button_touch_ID = -1;
		// Lifting the thrust finger stops acceleration at once.
		output_accel = 0;
	}

	public virtual void CheckFireButton(Touch touch)
	{
		if (!fire_button_down && GameEngine.player_ship_spawned == 1)
		{
			fire_button_down = CheckTriggerArea(touch.position, fire_button_area);
			if (fire_button_down)
			{
				fire_button_touch_ID = touch.fingerId;
			}
			
		}
		
	}

	public virtual void FireButtonDown(Touch touch)
	{
		// Called each frame the fire finger stays down, starting the frame after it was claimed,
		// so fire stays 1 while held.
		fire = 1;
		Fire_Button.texture = fire_button_on;
	}

	public virtual void FireButtonUp()
	{
		fire_button_down = false;
		fire_button_touch_ID = -1;
		Fire_Button.texture = fire_button_off;
		fire = 0;
	}

	public virtual void CheckShieldButton(Touch touch)
	{
		// The shield area toggles bullet time once at press; lifting the finger only frees the
		// binding.
		if (!shield_button_down && GameEngine.player_ship_alive == 1 && GameEngine.bullet_time_remaining >= 0)
		{
			shield_button_down = CheckTriggerArea(touch.position, shield_button_area);
			if (shield_button_down)
			{
				shield_button_touch_ID = touch.fingerId;
				ToggleBulletTime();
			}
			
		}
		
	}

	public virtual void ToggleBulletTime()
	{
		// Does nothing unless bullet time is enabled for the player; GameEngine.shield_activated
		// picks whether to enter or leave it.
		if (GameEngine.player_bullettime_enabled == 1)
		{
			if (GameEngine.shield_activated == 0)
			{
				Shield_Button.texture = shield_button_on;
				GameEngine.instance.EnterBulletTime(GameEngine.bullet_time_remaining);
				GameEngine.instance.ActivateShield();
			}
			else
			{
				Shield_Button.texture = shield_button_off;
				GameEngine.instance.ExitBulletTime();
				GameEngine.instance.DeactivateShield();
				GameEngine.shield_activated = 0;
			}
			
		}
		
	}

	public virtual void ShieldButtonUp()
	{
		shield_button_down = false;
		shield_button_touch_ID = -1;
	}

	public virtual IEnumerator CheckPauseButton(Touch touch)
	{
		if (!pause_button_down && GameEngine.player_ship_spawned == 1 && game_paused == 0)
		{
			pause_button_down = CheckTriggerArea(touch.position, pause_button_area);
			if (pause_button_down && game_paused == 0)
			{
				// game_paused is set before the wait so further double taps during the 0.125 s
				// delay cannot start a second pause.
				game_paused = 1;
				yield return new WaitForSeconds(0.125f);
				newMenu = (GameObject) Instantiate(UI_Pause_Menu, Vector3.zero, Quaternion.identity);
				AudioController.instance.PauseMusic();
				// Freezing time and destroying this object ends its input handling; Deactivate(1)
				// first releases held controls while leaving the shield on.
				Time.timeScale = 0;
				Deactivate(1);
				enabled = false;
				Destroy(gameObject);
			}
			else
			{
				// A double tap outside the strip clears the flag so later double taps are checked
				// again.
				pause_button_down = false;
			}
			
		}
		
	}

	public virtual void Kill_Controller()
	{
		// Mode 0 also shuts down an active shield, bullet time and cloak.
		Deactivate(0);
		enabled = false;
		Destroy(gameObject);
	}

	public virtual TouchTracker BeginTracking(Touch touch)
	{
		TouchTracker tracker = new TouchTracker(touch);
		trackers.Add(tracker);
		trackerLookup[touch.fingerId] = tracker;
		return tracker;
	}

	public virtual void EndTracking(TouchTracker tracker)
	{
		trackers.Remove(tracker);
		// The entry is nulled rather than removed; lookups treat null the same as absent.
		trackerLookup[tracker.fingerId] = null;
	}

	public virtual bool CheckTriggerArea(Vector2 touchPosition, Rect trigger)
	{
		return trigger.Contains(touchPosition);
	}

	public virtual void Deactivate(int _mode)
	{
		analogDropStick.renderer.enabled = false;
		analogStickGFX.renderer.enabled = false;
		left_stick_down = false;
		left_stick_touch_ID = -1;
		Fire_Button.texture = fire_button_off;
		
		// Mode 0 ends shield, bullet time and cloak; mode 1 keeps the shield but sets
		// GameEngine.slow_motion to 0; both modes then release every control and zero accel,
		// rotation, horizontal strafe and fire.
		if (GameEngine.shield_activated == 1 && _mode == 0)
		{
			Shield_Button.texture = shield_button_off;
			GameEngine.instance.ExitBulletTime();
			GameEngine.instance.DeactivateShield();
			GameEngine.shield_activated = 0;
			GameEngine.ship_cloaked = 0;
		}
		if (GameEngine.shield_activated == 1 && _mode == 1)
		{
			GameEngine.slow_motion = 0;
		}
		
		thrust_button_down = false;
		thrust_button_touch_ID = -1;
		fire_button_down = false;
		fire_button_touch_ID = -1;
		shield_button_down = false;
		shield_button_touch_ID = -1;
		output_accel = 0;
		output_rotation = 0;
		output_strafe_hz = 0;
		fire = 0;
	}

	public virtual void SetPlayerLives()
	{
		int droneship_lives = GameEngine.lives;
		// Lives 0 to 3 pick their own image and 4 or more show lives_4; a negative count leaves
		// the current image.
		if (droneship_lives == 0)
		{
			Lives.texture = lives_0;
		}
		else if (droneship_lives == 1)
		{
			Lives.texture = lives_1;
		}
		else if (droneship_lives == 2)
		{
			Lives.texture = lives_2;
		}
		else if (droneship_lives == 3)
		{
			Lives.texture = lives_3;
		}
		
		if (GameEngine.lives >= 4)
		{
			Lives.texture = lives_4;
		}
		
	}

	public virtual void Kill_HUD()
	{
		// Destroys this object without releasing controls or zeroing outputs, unlike
		// Kill_Controller.
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
