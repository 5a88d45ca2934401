/*
 * Turns keyboard and mouse input into static steering, thrust and fire values for other scripts to
 * read, and redraws the HUD each frame from static state held on GameEngine and Ship_Controller.
 * Start must run first: it finds the HUD objects in the scene by name and caches their text and
 * texture components, which Update then rewrites every frame. Bullet time and the shield are
 * switched on and off together through GameEngine, and they are also switched off when bullet time
 * runs out. Pausing and Kill_Controller call Deactivate to zero the static outputs and then
 * destroy this object; Kill_HUD destroys it without zeroing them.
 */
using UnityEngine;
using System.Collections;
[System.Serializable()]
public class Desktop_Controller_Arcade : MonoBehaviour
{
    /// <summary>
    /// Awake fills this with FindObjectOfType when it is null, and OnApplicationQuit clears it.
    /// </summary>
    public static Desktop_Controller_Arcade output;
    public static GameEngine global = GameEngine.instance;
    public static float input_accel;
    /// <summary>
    /// Update sets output_accel, output_rotation and fire each frame, and Deactivate sets them,
    /// along with the other output fields, back to zero.
    /// </summary>
    public static float output_accel;
    public static float output_accel_rate;
    public static float output_accel_x;
    public static float output_accel_y;
    public static float input_rotation;
    public static float output_rotation;
    public static float output_rotation_angle;
    public static int fire;
    public static float output_fire_angle;
    private int pause_button_touch_ID = -1;
    /// <summary>
    /// Copied from GameEngine in Start. Only types 1 and 3 get the slower steering while firing.
    /// </summary>
    private int controller_type;
    private float UI_scale = 1f;
    /// <summary>
    /// Covers the top-right eighth of the screen in mouse coordinates, whose origin is bottom-left.
    /// On a 960x640 screen it is Rect(840, 560, 120, 80).
    /// </summary>
    private Rect pause_button_area;
    private bool pause_button_down;
    private int shield_activated;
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
    private GUIText msg;
    private GUIText objective;
    private GUIText shield;
    private GUIText achievement;
    private GUIText achievement_name;
    private GameObject _achievement_bg;
    private float shield_percent;
    private float shield_percent_counting;
    private Transform objectiveTransform;
    /// <summary>
    /// The fps readout is averaged over this many seconds of frames.
    /// </summary>
    public float updateInterval = 0.5f;
    private int fps_state = 1;
    private float accum = 0;
    private float frames = 0;
    private float timeleft;
    /// <summary>
    /// PauseGame sets this to 1, which makes CheckPauseButton ignore further clicks while the pause
    /// is pending.
    /// </summary>
    private int game_paused;
    public GameObject UI_Pause_Menu;
    public GameObject UI_God_Menu;
    private GameObject newMenu;
    private float min_x = -360f;
    private float max_x = 360f;
    private float min_y = -60f;
    private float max_y = 60f;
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
    /// <summary>
    /// The earliest Time.time at which the next bullet-time toggle is accepted.
    /// </summary>
    private float click_delay;
    public virtual void Awake()
    {
        if ( (output == null))
        {
            output = (Desktop_Controller_Arcade) FindObjectOfType(typeof(Desktop_Controller_Arcade));
        }
        screen_w = Screen.width;
        screen_h = Screen.height;
        // The HUD is laid out for a 960-pixel-wide reference. A 1920-wide screen gives gui_ratio
        // 2.
        gui_ratio = screen_w/960;
        gui_scale = new Vector3(gui_ratio,gui_ratio,1);
    }
    
    public virtual void OnApplicationQuit()
    {
        output = null;
    }
    
    public virtual void Start()
    {
        UI_scale = 2f;
        pause_button_area = new Rect(screen_w - (screen_w*0.125f),screen_h - (screen_h*0.125f),screen_w*0.125f,screen_h*0.125f);
        // Each named object must be active in the scene. GameObject.Find returns null otherwise,
        // and the GetComponent call that follows would throw.
        GameObject LivesObject = GameObject.Find("Player_Lives");
        Lives = (GUITexture) LivesObject.GetComponent(typeof(GUITexture));
        SetPlayerLives();
        GameObject ScoreObject = GameObject.Find("score");
        score = (GUIText) ScoreObject.GetComponent(typeof(GUIText));
        GameObject HighScoreObject = GameObject.Find("highscore");
        highscore = (GUIText) HighScoreObject.GetComponent(typeof(GUIText));
        GameObject BulletObject = GameObject.Find("bullet_time");
        bullet_time = (GUIText) BulletObject.GetComponent(typeof(GUIText));
        GameObject CountdownObject = GameObject.Find("countdown");
        countdown = (GUIText) CountdownObject.GetComponent(typeof(GUIText));
        GameObject ObjectiveObject = GameObject.Find("objective");
        objective = (GUIText) ObjectiveObject.GetComponent(typeof(GUIText));
        objectiveTransform = ObjectiveObject.transform;
        GameObject ShieldObject = GameObject.Find("shield_percent");
        shield = (GUIText) ShieldObject.GetComponent(typeof(GUIText));
        GameObject AchievementObject = GameObject.Find("achievement");
        achievement = (GUIText) AchievementObject.GetComponent(typeof(GUIText));
        GameObject AchievementNameObject = GameObject.Find("achievement_name");
        achievement_name = (GUIText) AchievementNameObject.GetComponent(typeof(GUIText));
        _achievement_bg = GameObject.Find("achievement_bg");
        // The reference is cached before the background is hidden, because GameObject.Find cannot
        // locate inactive objects afterwards.
        _achievement_bg.SetActiveRecursively(false);
        GameObject FpsObject = GameObject.Find("fps");
        fps = (GUIText) FpsObject.GetComponent(typeof(GUIText));
        // fps_state starts at 1, so the readout stays blank until the first updateInterval has
        // passed.
        if ( (fps_state == 1)) 
        {
            fps.text = string.Empty;
        }
        timeleft = updateInterval;
        GameObject MsgObject = GameObject.Find("msg");
        msg = (GUIText) MsgObject.GetComponent(typeof(GUIText));
        if ( (GameEngine.msg_state == 0))
        {
            msg.text = string.Empty;
        }
        achievement.text = string.Empty;
        controller_type = GameEngine.controller_type;
    }
    
    public virtual void Update()
    {
        // Ends bullet time and the shield together once the remaining bullet time reaches zero, so
        // the two switch off as a pair.
        if ( ((GameEngine.shield_activated == 1) && (GameEngine.bullet_time_remaining <= 0)))
        {
            GameEngine.shield_activated = 0;
            GameEngine.instance.ExitBulletTime();
            GameEngine.instance.DeactivateShield();
        }
        output_accel = Input.GetAxisRaw("Vertical");
        // Holding Fire scales steering down: a full Horizontal axis of 1 gives 0.0235 for type 1
        // and 0.0135 for type 3, against 0.15 when not firing. Other controller types leave
        // output_rotation at its previous value while firing.
        if (Input.GetButton("Fire1"))
        {
            if ( (controller_type == 1))
            {
                output_rotation = (Input.GetAxisRaw("Horizontal") * 0.0235f);
            }
            if ( (controller_type == 3))
            {
                output_rotation = (Input.GetAxisRaw("Horizontal") * 0.0135f);
            }
            fire = 1;
        }
        else
        {
            output_rotation = (Input.GetAxisRaw("Horizontal") * 0.15f);
            fire = 0;
        }
        // Fire2 and Space are rate-limited to one toggle per 0.125 seconds through click_delay.
        if ((Input.GetButtonDown("Fire2") || Input.GetKeyDown("space")) && Time.time >= click_delay)
        {
            ToggleBulletTime();
            click_delay = (0.125f + Time.time);
        }
        // A left click is tested against the pause button area only on the frame it goes down.
        if (Input.GetMouseButtonDown(0))
        {
            CheckPauseButton(Input.mousePosition);
        }
        if (Input.GetKeyDown("p"))
        {
            StartCoroutine(PauseGame());
        }
        // The displayed shield value moves one unit per frame toward
        // Ship_Controller.shield_percent and stays within 0 to 100. A drop from 80 to 75 therefore
        // takes five frames to show.
        if ( (((Ship_Controller.show_shield_damage == 1) || (Ship_Controller.show_shield_recharge == 1))))
        {
            if (Ship_Controller.shield_start_percent > Ship_Controller.shield_percent)
            {
                --Ship_Controller.shield_start_percent;
                if ( (Ship_Controller.shield_start_percent <= 0))
                {
                    Ship_Controller.shield_start_percent = 0;
                }
            }
            if (Ship_Controller.shield_start_percent < Ship_Controller.shield_percent)
            {
                ++Ship_Controller.shield_start_percent;
                if ( (Ship_Controller.shield_start_percent == Ship_Controller.shield_percent))
                {
                    Ship_Controller.shield_start_percent = Ship_Controller.shield_percent;
                }
            }
            if ( (Ship_Controller.shield_start_percent >= 100))
            {
                Ship_Controller.shield_start_percent = 100;
            }
            if ( (Ship_Controller.shield_start_percent <= 0))
            {
                Ship_Controller.shield_start_percent = 0;
            }
            shield.text = "[ shield." + Ship_Controller.shield_start_percent + "% ]";
        }
        else
        {
            shield.text = string.Empty;
        }
        if (GameEngine.show_objective == 1 && GameEngine.objective_percent > 0)
        {
            // The percentage is placed at the objective's x and y plus a 0.1 x offset, keeping the
            // label's own z.
            objectiveTransform.position = new Vector3(GameEngine.objective_position.x,GameEngine.objective_position.y,objectiveTransform.position.z) + new Vector3(0.1f,0,0);
            objective.text = string.Empty + GameEngine.objective_percent;
        }
        else
        {
            objective.text = string.Empty;
        }
        score.text = string.Empty + GameEngine.score;
        // Shows the shield percent and the remaining bullet time to two decimals.
        bullet_time.text = Ship_Controller.shield_percent + " _ " + GameEngine.bullet_time_remaining.ToString("f2");
        if ( ((GameEngine.data_shield_disabled == 1) && (GameEngine.countdown_remaining > 0)))
            countdown.text = GameEngine.countdown_remaining.ToString("f2");
        else
            countdown.text = string.Empty;
        // A stored high score of 0 is displayed as "10000".
        if (GameEngine.player_highscore != 0)
        {
            highscore.text = string.Empty + GameEngine.player_highscore;
        }
        else
        {
            highscore.text = "10000";
        }
        if ( (GameEngine.msg_state == 1))
        {
            msg.text = GameEngine.msg;
        }
        else
        {
            msg.text = string.Empty;
        }
        if ( (GameEngine.display_achievement == 1))
        {
            // The background is only activated or deactivated when its current state differs from
            // the wanted one.
            if ( !(_achievement_bg.active))
            {
                _achievement_bg.SetActiveRecursively(true);
            }
            // Keeps the achievement background at a fixed offset from the camera rig.
            _achievement_bg.transform.position = GameEngine.rigTransform.position + new Vector3(0,-15,-20);
            achievement.text = "achievement_unlocked /";
            achievement_name.text = GameEngine.display_achievement_name;
        }
        else
        {
            if ( _achievement_bg.active)
            {
                _achievement_bg.SetActiveRecursively(false);
            }
            achievement.text = string.Empty;
            achievement_name.text = string.Empty;
        }
        if ( (fps_state == 1))
        {
            timeleft -= Time.deltaTime;
            // Each frame adds timeScale/deltaTime, and the average is taken over the frames in the
            // interval. For example, 30 frames at 1/60 s with timeScale 1 sum to 1800, which reads
            // "60.00". A timeScale of 0.5 halves the reading.
            accum += (Time.timeScale / Time.deltaTime);
            ++frames;
            if (timeleft <= 0)
            {
                fps.text = string.Empty + (accum / frames).ToString("f2");
                  timeleft = updateInterval;
                  accum = 0;
                  frames = 0;
            }
        }
    }
    
    /// <summary>
    /// Sets game_paused before waiting, so clicks during the 0.125 s wait do not start a second
    /// pause. The wait runs while timeScale is still nonzero. The code then spawns the pause menu,
    /// pauses music, freezes time, zeroes outputs in mode 1, and destroys this controller.
    /// </summary>
    public IEnumerator PauseGame()
    {
        game_paused = 1;
        yield return new WaitForSeconds(0.125f);
        newMenu = (GameObject) Instantiate(UI_Pause_Menu, Vector3.zero, Quaternion.identity);
        AudioController.instance.PauseMusic();
        Time.timeScale = 0;
        Deactivate(1);
        enabled = false;
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Does nothing unless bullet time is enabled for the player. If the shield is off and bullet
    /// time remains, bullet time starts with all the remaining time and the shield turns on. In
    /// every other case, both are turned off.
    /// </summary>
    public virtual void ToggleBulletTime()
    {
        if ( (GameEngine.player_bullettime_enabled == 1))
        {
            if ( ((GameEngine.shield_activated == 0) && (GameEngine.bullet_time_remaining > 0)))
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
    /// Zeroes the outputs in mode 0, which also ends an active shield and cloak, and then destroys
    /// this object.
    /// </summary>
    public virtual void Kill_Controller()
    {
        Deactivate(0);
        enabled = false;
        Destroy(gameObject);
    }
    
    public virtual void CheckPauseButton(Vector2 touch)
    {
        // A click counts only after the player ship has spawned, and only if no pause has already
        // started.
        if ( ((pause_button_down == false) && (GameEngine.player_ship_spawned == 1) && (game_paused == 0)))
        {
            pause_button_down = CheckTriggerArea(touch, pause_button_area);
            if (pause_button_down && game_paused == 0)
            {
                StartCoroutine(PauseGame());
            }
            else
            {
                pause_button_down = false;
            }
        }
    }
    
    public virtual bool CheckTriggerArea(Vector2 touchPosition, Rect trigger)
    {
        return trigger.Contains(touchPosition);
    }
    
    /// <summary>
    /// Mode 0 fully ends an active shield, bullet time and cloak. Mode 1, used for pausing, only
    /// clears slow_motion. Both modes zero every static output so that other scripts stop moving or
    /// firing.
    /// </summary>
    public virtual void Deactivate(int _mode)
    {
        if ( ((GameEngine.shield_activated == 1) && (_mode == 0)))
        {
            GameEngine.instance.ExitBulletTime();
            GameEngine.instance.DeactivateShield();
            GameEngine.shield_activated = 0;
            GameEngine.ship_cloaked = 0;
        }
        if ( ((GameEngine.shield_activated == 1) && (_mode == 1)))
        {
            GameEngine.slow_motion = 0;
        }
        output_accel = 0;
        output_accel_x = 0;
        output_accel_y = 0;
        output_rotation = 0;
        output_rotation_angle = 0;
        fire = 0;
        output_fire_angle = 0;
    }
    
    /// <summary>
    /// Picks the life-counter texture from GameEngine.lives. Four or more lives show lives_4, and a
    /// negative count leaves the texture unchanged.
    /// </summary>
    public virtual void SetPlayerLives()
    {
        int lives = GameEngine.lives;
        if ( (lives == 0))
        {
            Lives.texture = lives_0;
        }
        else if ( (lives == 1))
        {
            Lives.texture = lives_1;
        }
        else if ( (lives == 2))
        {
            Lives.texture = lives_2;
        }
        else if ( (lives == 3))
        {
            Lives.texture = lives_3;
        }
        if ( (GameEngine.lives >= 4))
        {
            Lives.texture = lives_4;
        }
    }
    
    public virtual void Kill_HUD()
    {
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Wraps the angle by at most one turn and then clamps it. For example, -400 becomes -40, and
    /// with limits of -60 to 60 it is returned as -40.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if ( (angle < -360))
        {
            angle += 360;
        }
        if ( (angle > 360))
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle,min,max);
    }
    
}
