/*
 * Reads multitouch and tilt input each frame to drive an on-screen left stick, thrust button and
 * fire button, and publishes the results through static fields for other code to read. Update
 * gives each finger a Touchtracker2. A new touch may claim any free control whose screen rectangle
 * contains it, later positions of that finger drive the claimed control, and the control is
 * released when the finger's tracker goes stale. A hard shake toggles bullet time and the shield
 * through GameEngine. A double tap either restarts after game over or, in the top strip, opens the
 * pause menu and destroys this controller. The same loop refreshes the HUD texts, the lives icon
 * and an averaged frame-rate readout.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DPad_Controller_Final : MonoBehaviour
{
    /// <summary>
    /// Shared handle to the active controller, set in Awake and cleared on quit.
    /// </summary>
    public static DPad_Controller_Final output;

    public static float input_accel;

    public static float output_accel;

    public static float output_accel_rate;

    public static float input_rotation;

    public static float output_rotation;

    public static float output_rotation_angle;

    public static float output_strafe_hz;

    public static float output_strafe_v;

    public static int fire;

    /// <summary>
    /// Finger IDs that own each control; -1 means no finger owns it.
    /// </summary>
    private int thrust_button_touch_ID = -1;

    private int fire_button_touch_ID = -1;

    private int pause_button_touch_ID = -1;

    private GameObject DPadMarker;

    private Transform DPadMarkerTransform;

    private GameObject DPadMarkerGFX;

    private Vector3 touch_3D;

    private bool left_stick_down;

    private Rect left_stick_area;

    /// <summary>
    /// Centre of the 164x164 stick rectangle, so angles are measured from the middle of the pad.
    /// </summary>
    private Vector2 left_stick_center;

    private int left_stick_touch_ID = -1;

    /// <summary>
    /// Where the thrust finger first landed; later vertical offsets from this point pick between
    /// accelerating and braking.
    /// </summary>
    private Vector2 right_stick_center;

    private GUITexture Left_Stick_Button;

    public Texture2D left_stick_button_off;

    public Texture2D left_stick_button_on_1;

    public Texture2D left_stick_button_on_2;

    public Texture2D left_stick_button_on_3;

    public Texture2D left_stick_button_on_4;

    /// <summary>
    /// 0 when released, otherwise 1 to 4 for the quadrant texture currently shown.
    /// </summary>
    private int left_stick_highlight;

    private Rect thrust_button_area;

    private Rect fire_button_area;

    private Rect pause_button_area;

    private bool thrust_button_down;

    private bool fire_button_down;

    private int shield_activated;

    private bool pause_button_down;

    private GUITexture Fire_Button;

    public Texture2D fire_button_off;

    public Texture2D fire_button_on;

    private GUITexture Thrust_Button;

    public Texture2D thrust_button_off;

    public Texture2D thrust_button_on;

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
    /// Seconds over which frame rates are averaged before the fps text is refreshed.
    /// </summary>
    public float updateInterval = 0.5f;

    private int fps_state = 1;

    private float accum;

    private float frames;

    private float timeleft;

    private int game_paused;

    private int doubletap_enabled;

    /// <summary>
    /// Time before which double taps are ignored, set one second after Start.
    /// </summary>
    private float doubletap_timeout;

    public GameObject UI_Pause_Menu;

    public GameObject UI_God_Menu;

    private GameObject newMenu;

    /// <summary>
    /// Acceleration magnitude, in g, that counts as a shake; a device at rest reads about 1 from
    /// gravity alone.
    /// </summary>
    private float kEraseAccelerationThreshold = 1.5f;

    private Vector3 shake_accel = Vector3.zero;

    private float sx;

    private float sy;

    private float sz;

    private float shake_intensity;

    /// <summary>
    /// Earliest time the next shake may toggle bullet time, giving a half-second cooldown.
    /// </summary>
    private float shake_delay;

    /// <summary>
    /// Bounds passed to ClampAngle for the stick angle.
    /// </summary>
    private float min_x = -360f;

    private float max_x = 360f;

    private float min_y = -60f;

    private float max_y = 60f;

    private Vector2 center_point;

    private Vector2 coord;

    private float x_dist;

    private float y_dist;

    private float angle;

    private Quaternion marker_rotation;

    /// <summary>
    /// Live finger trackers, with tracker2Lookup mapping each fingerId to its tracker or to null
    /// once tracking ends.
    /// </summary>
    public ArrayList tracker2s = new ArrayList();

    public Hashtable tracker2Lookup = new Hashtable();

    public static GameEngine global = GameEngine.instance;

    public void Awake()
    {
        // Keeps an existing handle and only searches the scene when none is set.
        if (!DPad_Controller_Final.output)
        {
            DPad_Controller_Final.output = (DPad_Controller_Final)FindObjectOfType(typeof(DPad_Controller_Final));
        }
        Input.multiTouchEnabled = true;
    }

    public void OnApplicationQuit()
    {
        DPad_Controller_Final.output = null;
    }

    public void Start()
    {
        // With 0.125 added per frame while thrust is held, acceleration climbs from 0 to the clamp
        // of 1 in 8 frames.
        DPad_Controller_Final.output_accel_rate = 0.125f;
        GameObject thrust_Button = GameObject.Find("Thrust_Button");
        this.Thrust_Button = (GUITexture)thrust_Button.GetComponent(typeof(GUITexture));
        // Trigger rectangles are in screen pixels measured from the bottom-left, as Touch.position
        // is, and are fixed sizes that do not scale with the screen.
        this.thrust_button_area = new Rect(320, 70, 160, 220);
        GameObject fire_Button = GameObject.Find("Fire_Button");
        this.Fire_Button = (GUITexture)fire_Button.GetComponent(typeof(GUITexture));
        this.fire_button_area = new Rect(355, 0, 125, 70);
        this.pause_button_area = new Rect(0, 290, 480, 30);
        this.left_stick_area = new Rect(0, 0, 164, 164);
        this.left_stick_center = new Vector2(82, 82);
        GameObject left_Stick_Button = GameObject.Find("Left_Stick_Button");
        this.Left_Stick_Button = (GUITexture)left_Stick_Button.GetComponent(typeof(GUITexture));
        GameObject player_Lives = GameObject.Find("Player_Lives");
        this.Lives = (GUITexture)player_Lives.GetComponent(typeof(GUITexture));
        this.SetPlayerLives();
        GameObject score_label = GameObject.Find("score");
        this.score = (GUIText)score_label.GetComponent(typeof(GUIText));
        GameObject highscore_label = GameObject.Find("highscore");
        this.highscore = (GUIText)highscore_label.GetComponent(typeof(GUIText));
        GameObject bullet_time_label = GameObject.Find("bullet_time");
        this.bullet_time = (GUIText)bullet_time_label.GetComponent(typeof(GUIText));
        GameObject countdown_label = GameObject.Find("countdown");
        this.countdown = (GUIText)countdown_label.GetComponent(typeof(GUIText));
        GameObject fps_label = GameObject.Find("fps");
        this.fps = (GUIText)fps_label.GetComponent(typeof(GUIText));
        // fps_state starts at 1, so the readout is blank until the first averaging interval ends.
        if (this.fps_state == 1)
        {
            this.fps.text = string.Empty;
        }
        this.timeleft = this.updateInterval;
        GameObject msg_label = GameObject.Find("msg");
        this.msg = (GUIText)msg_label.GetComponent(typeof(GUIText));
        if (GameEngine.msg_state == 0)
        {
            this.msg.text = string.Empty;
        }
        this.doubletap_timeout = Time.time + 1;
    }

    public void Update()
    {
        // Flips once, so double taps stay disabled for the first second after Start.
        if (this.doubletap_enabled == 0 && Time.time >= this.doubletap_timeout)
        {
            this.doubletap_enabled = 1;
        }
        // Ends the shield as soon as the bullet-time budget is spent, including when it was
        // started by a shake.
        if (GameEngine.shield_activated == 1 && GameEngine.bullet_time_remaining <= 0)
        {
            GameEngine.shield_activated = 0;
            GameEngine.instance.ExitBulletTime();
            GameEngine.instance.DeactivateShield();
        }
        if (GameEngine.bullet_time_remaining >= 0 && GameEngine.player_ship_alive == 1)
        {
            this.shake_accel = Input.acceleration;
            this.sx = this.shake_accel.x;
            this.sy = this.shake_accel.y;
            this.sz = this.shake_accel.z;
            // Magnitude of the acceleration vector; for example (0.9, 1.2, 0) gives 1.5, which
            // just meets the threshold.
            this.shake_intensity = Mathf.Sqrt(this.sx * this.sx + this.sy * this.sy + this.sz * this.sz);
            if (Time.time >= this.shake_delay && this.shake_intensity >= this.kEraseAccelerationThreshold)
            {
                this.shake_delay = Time.time + 0.5f;
                this.ToggleBulletTime();
            }
        }
        // After game over, any finger double tapping anywhere starts a new game; the lives icon is
        // refreshed because NewGame may change the count.
        if (this.doubletap_enabled == 1 && GameEngine.game_over == 1)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.tapCount == 2)
                {
                    GameEngine.instance.NewGame();
                    this.SetPlayerLives();
                }
            }
        }
        else if (this.doubletap_enabled == 1)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                // Each double tap outside game over starts a pause check; CheckPauseButton itself
                // decides whether the tap lies in the pause strip.
                if (!this.pause_button_down && touch.tapCount == 2)
                {
                    this.StartCoroutine_Auto(this.CheckPauseButton(touch));
                }
            }
        }
        // Staleness relies on Clean and Update together: a tracker counts as live only if its
        // isDirty is true after this frame's touches have been passed to it.
        foreach (Touchtracker2 tracker2 in this.tracker2s)
        {
            tracker2.Clean();
        }
        foreach (Touch touch in Input.touches)
        {
            // Hashtable returns null for unknown keys and for ended fingers, so a reused fingerId
            // gets a fresh tracker.
            Touchtracker2 tracker = (Touchtracker2)this.tracker2Lookup[touch.fingerId];
            if (tracker != null)
            {
                tracker.Update(touch);
                if (this.left_stick_down && this.left_stick_touch_ID == tracker.fingerId)
                {
                    this.UpdateAnalogStick(touch);
                }
                if (this.thrust_button_down && this.thrust_button_touch_ID == tracker.fingerId)
                {
                    this.ThrustDown(touch);
                }
                if (this.fire_button_down && this.fire_button_touch_ID == tracker.fingerId)
                {
                    this.FireButtonDown(touch);
                }
            }
            else
            {
                // A new touch may claim each free control in turn, so one finger can own more than
                // one control where rectangles meet.
                tracker = this.BeginTracking(touch);
                if (!this.left_stick_down)
                {
                    this.CheckAnalogStick(touch);
                }
                if (!this.thrust_button_down)
                {
                    this.CheckThrust(touch);
                }
                if (!this.fire_button_down)
                {
                    this.CheckFireButton(touch);
                }
            }
        }
        // Ended trackers are gathered first because removing from tracker2s while enumerating it
        // would throw.
        ArrayList stale = new ArrayList();
        foreach (Touchtracker2 tracker2 in this.tracker2s)
        {
            if (!tracker2.isDirty)
            {
                stale.Add(tracker2);
            }
        }
        foreach (Touchtracker2 touch_tracker in stale)
        {
            this.EndTracking(touch_tracker);
            Debug.Log("ENDED " + touch_tracker.fingerId);
            // Releasing by finger ID lets one finger lift without disturbing controls held by
            // others.
            if (this.left_stick_down && this.left_stick_touch_ID == touch_tracker.fingerId)
            {
                this.AnalogStickUp();
            }
            if (this.thrust_button_down && this.thrust_button_touch_ID == touch_tracker.fingerId)
            {
                this.ThrustUp();
            }
            if (this.fire_button_down && this.fire_button_touch_ID == touch_tracker.fingerId)
            {
                this.FireButtonUp();
            }
        }
        this.score.text = "score " + GameEngine.score;
        this.bullet_time.text = GameEngine.bullet_time_remaining.ToString("f2");
        if (GameEngine.data_shield_disabled == 1 && GameEngine.countdown_remaining > 0)
        {
            this.countdown.text = GameEngine.countdown_remaining.ToString("f2");
        }
        else
        {
            this.countdown.text = string.Empty;
        }
        // A zero high score is shown as 10000.
        if (GameEngine.player_highscore != 0)
        {
            this.highscore.text = string.Empty + GameEngine.player_highscore;
        }
        else
        {
            this.highscore.text = "10000";
        }
        if (GameEngine.msg_state == 1)
        {
            this.msg.text = GameEngine.msg;
        }
        else
        {
            this.msg.text = string.Empty;
        }
        if (this.fps_state == 1)
        {
            this.timeleft -= Time.deltaTime;
            // Summing timeScale/deltaTime and dividing by the frame count gives the mean rate; for
            // example 30 frames at 1/60 s with timeScale 1 sum to 1800, shown as 60.00.
            this.accum += Time.timeScale / Time.deltaTime;
            this.frames += 1;
            if (this.timeleft <= 0)
            {
                this.fps.text = string.Empty + (this.accum / this.frames).ToString("f2");
                this.timeleft = this.updateInterval;
                this.accum = 0;
                this.frames = 0;
            }
        }
    }

    public void CheckAnalogStick(Touch touch)
    {
        // Controls can only be grabbed while the player ship is spawned.
        if (!this.left_stick_down && GameEngine.player_ship_spawned == 1)
        {
            this.left_stick_down = this.CheckTriggerArea(touch.position, this.left_stick_area);
            if (this.left_stick_down)
            {
                Debug.Log("ANALOG STICK PRESSED");
                this.left_stick_touch_ID = touch.fingerId;
            }
        }
    }

    public void UpdateAnalogStick(Touch touch)
    {
        this.center_point = new Vector2(this.left_stick_center.x, this.left_stick_center.y);
        // Atan2 takes x before y, so the angle is measured from straight up and grows clockwise;
        // negating it makes a touch to the right of centre, coord (82, 0), give -90 and a touch
        // straight up give 0.
        this.coord = touch.position - this.center_point;
        this.x_dist = touch.position.x - this.left_stick_center.x;
        this.y_dist = touch.position.y - this.left_stick_center.y;
        this.angle = Mathf.Atan2(this.coord.x, this.coord.y) * 57.29578f;
        // Atan2 stays within ±180 degrees, so with bounds of ±360 the clamp leaves the negated
        // angle unchanged.
        DPad_Controller_Final.output_rotation_angle = this.ClampAngle(this.angle * -1, this.min_x, this.max_x);
        // Quadrants use y-up screen coordinates: lower-left is 4, lower-right 3, upper-left 1, and
        // upper-right or a touch exactly on an axis falls through to 2.
        if (this.x_dist < 0 && this.y_dist < 0)
        {
            this.Left_Stick_Button.texture = this.left_stick_button_on_4;
            this.left_stick_highlight = 4;
        }
        else if (this.x_dist > 0 && this.y_dist < 0)
        {
            this.Left_Stick_Button.texture = this.left_stick_button_on_3;
            this.left_stick_highlight = 3;
        }
        else if (this.x_dist < 0 && this.y_dist > 0)
        {
            this.Left_Stick_Button.texture = this.left_stick_button_on_1;
            this.left_stick_highlight = 1;
        }
        else
        {
            this.Left_Stick_Button.texture = this.left_stick_button_on_2;
            this.left_stick_highlight = 2;
        }
    }

    public void AnalogStickUp()
    {
        Debug.Log("ANALOG STICK RESET");
        this.left_stick_down = false;
        this.left_stick_touch_ID = -1;
        this.Left_Stick_Button.texture = this.left_stick_button_off;
        this.left_stick_highlight = 0;
    }

    public void CheckThrust(Touch touch)
    {
        if (!this.thrust_button_down && GameEngine.player_ship_spawned == 1)
        {
            this.thrust_button_down = this.CheckTriggerArea(touch.position, this.thrust_button_area);
            if (this.thrust_button_down)
            {
                this.thrust_button_touch_ID = touch.fingerId;
                this.right_stick_center = new Vector2(touch.position.x, touch.position.y);
            }
        }
    }

    public void ThrustDown(Touch touch)
    {
        this.Thrust_Button.texture = this.thrust_button_on;
        float y_offset = touch.position.y - this.right_stick_center.y;
        // Dragging 25 or more pixels below the starting point subtracts a whole unit each frame,
        // so acceleration reaches -1 within two frames from any value; otherwise it rises by
        // output_accel_rate.
        if (y_offset <= -25)
        {
            DPad_Controller_Final.output_accel--;
            DPad_Controller_Final.output_accel = Mathf.Clamp(DPad_Controller_Final.output_accel, -1f, 1f);
        }
        else
        {
            DPad_Controller_Final.output_accel += DPad_Controller_Final.output_accel_rate;
            DPad_Controller_Final.output_accel = Mathf.Clamp(DPad_Controller_Final.output_accel, -1f, 1f);
        }
    }

    public void ThrustUp()
    {
        this.thrust_button_down = false;
        this.thrust_button_touch_ID = -1;
        // Letting go stops acceleration at once instead of easing off.
        DPad_Controller_Final.output_accel = 0;
        this.Thrust_Button.texture = this.thrust_button_off;
    }

    public void CheckFireButton(Touch touch)
    {
        if (!this.fire_button_down && GameEngine.player_ship_spawned == 1)
        {
            this.fire_button_down = this.CheckTriggerArea(touch.position, this.fire_button_area);
            if (this.fire_button_down)
            {
                this.fire_button_touch_ID = touch.fingerId;
            }
        }
    }

    public void FireButtonDown(Touch touch)
    {
        // fire stays 1 on every frame the owning finger is tracked and drops to 0 only in
        // FireButtonUp or Deactivate.
        DPad_Controller_Final.fire = 1;
        this.Fire_Button.texture = this.fire_button_on;
    }

    public void FireButtonUp()
    {
        this.fire_button_down = false;
        this.fire_button_touch_ID = -1;
        this.Fire_Button.texture = this.fire_button_off;
        DPad_Controller_Final.fire = 0;
    }

    public void ToggleBulletTime()
    {
        // Has no effect unless bullet time is enabled for the player.
        if (GameEngine.player_bullettime_enabled == 1)
        {
            if (GameEngine.shield_activated == 0)
            {
                GameEngine.instance.EnterBulletTime(GameEngine.bullet_time_remaining);
                GameEngine.instance.ActivateShield();
            }
            else
            {
                GameEngine.instance.ExitBulletTime();
                GameEngine.instance.DeactivateShield();
                // The flag is cleared here, but the activating branch leaves setting it to
                // ActivateShield.
                GameEngine.shield_activated = 0;
            }
        }
    }

    /// <summary>
    /// Touch is a struct, so the position tested is the one from the frame that started the
    /// coroutine.
    /// </summary>
    public IEnumerator CheckPauseButton(Touch touch)
    {
        if (!this.pause_button_down && GameEngine.player_ship_spawned == 1 && this.game_paused == 0)
        {
            this.pause_button_down = this.CheckTriggerArea(touch.position, this.pause_button_area);
            // game_paused is set before the wait, so further double taps during the 0.125 s delay
            // fail the guard above.
            if (this.pause_button_down && this.game_paused == 0)
            {
                this.game_paused = 1;
                yield return new WaitForSeconds(0.125f);
                this.newMenu = (GameObject)Instantiate(this.UI_Pause_Menu, Vector3.zero, Quaternion.identity);
                AudioController.instance.PauseMusic();
                // Setting timeScale to 0 after the wait keeps the scaled WaitForSeconds from
                // stalling; the controller then resets its outputs and destroys itself, so the
                // pause menu must supply any replacement.
                Time.timeScale = 0;
                this.Deactivate(1);
                this.enabled = false;
                Destroy(this.gameObject);
            }
            else
            {
                // A double tap outside the pause strip clears the flag so a later tap can try
                // again.
                this.pause_button_down = false;
            }
        }
    }

    /// <summary>
    /// Tears down the controller with full shield and bullet-time shutdown, unlike the pause path.
    /// </summary>
    public void Kill_Controller()
    {
        this.Deactivate(0);
        this.enabled = false;
        Destroy(this.gameObject);
    }

    public Touchtracker2 BeginTracking(Touch touch)
    {
        Touchtracker2 touchtracker = new Touchtracker2(touch);
        this.tracker2s.Add(touchtracker);
        this.tracker2Lookup[touch.fingerId] = touchtracker;
        return touchtracker;
    }

    public void EndTracking(Touchtracker2 tracker2)
    {
        this.tracker2s.Remove(tracker2);
        // The key is set to null rather than removed; Update's lookup treats both the same.
        this.tracker2Lookup[tracker2.fingerId] = null;
    }

    public bool CheckTriggerArea(Vector2 touchPosition, Rect trigger)
    {
        return trigger.Contains(touchPosition);
    }

    /// <summary>
    /// Mode 0 ends bullet time, the shield and cloaking; mode 1, used when pausing, only clears
    /// slow_motion and keeps the shield flag. Both modes release every control and zero the
    /// published outputs.
    /// </summary>
    public void Deactivate(int _mode)
    {
        this.left_stick_down = false;
        this.left_stick_touch_ID = -1;
        this.Left_Stick_Button.texture = this.left_stick_button_off;
        this.Fire_Button.texture = this.fire_button_off;
        this.Thrust_Button.texture = this.thrust_button_off;
        if (GameEngine.shield_activated == 1 && _mode == 0)
        {
            GameEngine.instance.ExitBulletTime();
            GameEngine.instance.DeactivateShield();
            GameEngine.shield_activated = 0;
            GameEngine.ship_cloaked = 0;
        }
        if (GameEngine.shield_activated == 1 && _mode == 1)
        {
            GameEngine.slow_motion = 0;
        }
        this.thrust_button_down = false;
        this.thrust_button_touch_ID = -1;
        this.fire_button_down = false;
        this.fire_button_touch_ID = -1;
        DPad_Controller_Final.output_accel = 0;
        DPad_Controller_Final.output_rotation = 0;
        DPad_Controller_Final.output_rotation_angle = 0;
        DPad_Controller_Final.output_strafe_hz = 0;
        DPad_Controller_Final.fire = 0;
    }

    public void SetPlayerLives()
    {
        // Counts 0 to 3 map to their own icons and 4 or more share lives_4; a negative count
        // leaves the current texture in place.
        int lives = GameEngine.lives;
        if (lives == 0)
        {
            this.Lives.texture = this.lives_0;
        }
        else if (lives == 1)
        {
            this.Lives.texture = this.lives_1;
        }
        else if (lives == 2)
        {
            this.Lives.texture = this.lives_2;
        }
        else if (lives == 3)
        {
            this.Lives.texture = this.lives_3;
        }
        if (GameEngine.lives >= 4)
        {
            this.Lives.texture = this.lives_4;
        }
    }

    public void Kill_HUD()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Wraps the angle by at most one turn before clamping, so 400 becomes 40 but 800 becomes 440
    /// and is then clamped to max.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
