/*
 * Runs a touch-driven menu front end on Unity's immediate-mode GUI. OnGUI is a state machine keyed
 * by the static HUD_state string: each pass draws the screen for the current state and switches
 * state when buttons or double taps are handled, and other classes switch it too. The three-panel
 * screens (difficulty, controller, profile, credits) share one carousel. OnGUI sets panels_active
 * and the panel targets, and Update moves panel_x toward drag_targets[closest_target_ID] from
 * mouse or touch drags. Two coroutines fetch leaderboard text over HTTP, and the two parsers fill
 * the fields that the leaderboard screen draws. Player choices go to PlayerPrefs and
 * Player_Profile, and leaving a screen goes through CloseMenu and the menu camera.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity call Awake, Update and OnGUI in the editor as well as in play
/// mode, so the menu draws while a scene is being edited.
/// </summary>
[Serializable]
[ExecuteInEditMode()]
public class UI_Menus : MonoBehaviour
{
    /// <summary>
    /// Static handle to the one menu object. Awake fills it only when it is empty, and
    /// OnApplicationQuit sets it back to null.
    /// </summary>
    public static UI_Menus instance;
    /// <summary>
    /// A static field initializer, so it runs once when the class is first initialised and keeps
    /// whatever GameEngine.instance held at that moment.
    /// </summary>
    public static GameEngine global = GameEngine.instance;
    public float updateInterval = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;
    /// <summary>
    /// Awake starts every load of the menu at select_audio, which leads to the profile check. Other
    /// classes move the UI between screens by assigning this string.
    /// </summary>
    public static string HUD_state = "account_creation";
    /// <summary>
    /// A second, independent state: when it is "connecting", OnGUI draws the connection overlay on
    /// top of whatever HUD_state screen was drawn earlier in the same pass.
    /// </summary>
    public static string network_state = "";
    /// <summary>
    /// Phase of the connecting spinner. OnGUI advances it once per pass and wraps it from 20 back
    /// to 0. It is static, so the phase carries over between menu objects.
    /// </summary>
    public static int network_counter;
    public Texture2D network_connect_1;
    public Texture2D network_connect_2;
    public Texture2D network_connect_3;
    public Texture2D network_connect_4;
    public string fps = "";
    public GUISkin csrSkin;
    public GUISkin hgSkin;
    /// <summary>
    /// Screen width divided by an 800-pixel reference width. Label widths are multiplied by it,
    /// while most heights and offsets stay in raw pixels.
    /// </summary>
    public float gui_ratio;
    public float screen_w;
    public float screen_h;
    public Vector3 gui_scale = Vector3.zero;
    private int layout_left;
    /// <summary>
    /// Replaced in Awake by 45% of the screen height. Headlines sit at this y, and icons, subheads
    /// and the page dots are placed relative to it.
    /// </summary>
    private int headline_height = 360;
    private int stats_height = 50;
    /// <summary>
    /// Set to 1 by OnGUI on the carousel screens and to 0 on every other screen. Update only
    /// handles dragging and panel animation while it is 1.
    /// </summary>
    private int panels_active;
    public Texture2D console_window_bg;
    public Texture2D black_bg;
    public Texture2D panel_bg;
    public Texture2D panel_dot_off;
    public Texture2D panel_dot_on;
    public Texture2D table_highscores_1;
    public Texture2D table_profile_1;
    public Texture2D network_window_bg;
    public Texture2D terminal_bottom;
    public Texture2D terminal_top;
    public Texture2D iphone_text_field;
    private int preloader_called;
    public Texture2D skill_icon_1;
    public Texture2D skill_icon_2;
    public Texture2D skill_icon_3;
    public Texture2D skill_button_locked;
    public Texture2D controller_icon_1;
    public Texture2D controller_icon_2;
    public Texture2D controller_icon_3;
    public Texture2D controller_map_1_1;
    public Texture2D controller_map_2_1;
    /// <summary>
    /// Not read by the code shown here. The controller screen tracks its choice through
    /// current_panel_ID instead.
    /// </summary>
    private int controller_screen = 1;
    public static int profile_screen = 1;
    /// <summary>
    /// Set to 1 by HighscoresToArray once a reply has been parsed. The leaderboard rows and the
    /// side buttons are drawn only when it is 1 and online play is enabled.
    /// </summary>
    public static int leaderboard_loaded;
    /// <summary>
    /// Stops the highscore coroutine from being started again on each OnGUI pass. GetLeaderboard
    /// sets it back to 0 after a failed request, so the next pass tries again.
    /// </summary>
    public static int leaderboard_called;
    public static int leaderboard_details_called;
    public static int leaderboard_details_loaded;
    /// <summary>
    /// The name list and the score list are filled in reply order by HighscoresToArray and read by
    /// index. Entry n-1 holds rank n.
    /// </summary>
    private IList leaderboard_names = new ArrayList();
    private IList leaderboard_scores = new ArrayList();
    private int num_rows;
    private int leaderboard_drawn;
    private string online_leader_name = "";
    private string online_leader_score = "";
    private float online_leader_efficiency;
    private float online_leader_accuracy;
    private string online_ranking = "";
    private string online_next_rank_score = "";
    private string num_players = "";
    private int num_pages;
    private int current_page;
    public Texture2D page_view_on;
    public Texture2D page_view_off;
    private int start_score;
    private int end_score;
    public string leader_data;
    private int leader_data_loaded;
    private int leader_data_called;
    /// <summary>
    /// Screen 1 is the title screen. Screens 2 and up show leaderboard pages, with page =
    /// hgonline_screen - 1, so the valid range is 1..num_pages+1.
    /// </summary>
    public static int hgonline_screen = 1;
    public Texture2D rank_icon_1;
    public Texture2D rank_icon_2;
    public Texture2D rank_icon_3;
    public Texture2D rank_icon_4;
    public Texture2D rank_icon_5;
    public Texture2D rank_icon_6;
    public Texture2D achievement_icons_1;
    public Texture2D achievement_icons_2;
    public Texture2D achievement_icon_locked;
    private int current_selection;
    private string current_description = "";
    private string current_value = "";
    public static int credits_screen = 1;
    public Texture2D logo_hgrenade;
    public Texture2D logo_hgrenade_online;
    public Texture2D logo_hgrenade_gfx;
    public Texture2D logo_dortavan;
    public Texture2D logo_zalrizo;
    public Texture2D logo_unity;
    public Texture2D logo_obdetec;
    private string player_name = "";
    private int player_data_loaded;
    private int player_named_entered;
    private string player_name_string = "";
    /// <summary>
    /// Computed when the object is constructed, from the screen height at that moment, and not
    /// updated later in this class.
    /// </summary>
    public int screen_y = Screen.height - 30;
    public float player_sensitivity = 5f;

    public static int setup_complete;
    private Touch touch;
    private float doubletap_delay;
    private Rect double_tap_area;
    private int clear_screen_counter;
    public Texture2D ipod_play;
    public Texture2D ipod_pause;
    public Texture2D ipod_playlist;
    private float panel_width;
    /// <summary>
    /// Left x of each carousel panel. Only panel_x[0] is moved directly; each later panel is placed
    /// one panel width plus a 50-pixel gap to the right of the one before it.
    /// </summary>
    public UnityScript.Lang.Array panel_x = new UnityScript.Lang.Array(6);
    private int drag_enabled;
    private float drag_x_start;
    private float drag_x_dist;
    private float dragging;
    private int animating;
    private int drag_dir;
    private float prev_mouse_x;
    private float panel_slider;
    private int init_drag_panels;
    private int current_panel_ID;
    /// <summary>
    /// For each panel index i, the x that panel_x[0] must reach to bring panel i into view. Main
    /// sets entry i to -i * (panel_width + 50).
    /// </summary>
    public UnityScript.Lang.Array drag_targets = new UnityScript.Lang.Array(6);
    private int num_drag_panels;
    /// <summary>
    /// Index of the panel the carousel is animating toward. It changes as soon as a swipe or dot
    /// tap is handled, while current_panel_ID only follows once the animation settles.
    /// </summary>
    private int closest_target_ID;

    /// <summary>
    /// The constructor runs before Awake, while screen_w still holds its default of 0, so
    /// panel_width is 0 until Awake sets it. num_drag_panels starts at the length of drag_targets
    /// until a screen sets it to 3.
    /// </summary>
    public UI_Menus() {
        panel_width = screen_w;
        num_drag_panels = drag_targets.length;
    }

    /// <summary>
    /// Sizes the layout from the current screen, resets the carousel and sets the start state. It
    /// has to run before the first OnGUI, which reads all of these values.
    /// </summary>
    public virtual void Awake() {
        // With useGUILayout off, Unity skips the Layout event for this script, so OnGUI is called
        // once less per frame. Only GUI calls with explicit Rects may be used.
        useGUILayout = false;

        if (!instance)
            instance = (UI_Menus) FindObjectOfType(typeof(UI_Menus));
        // Overwrites the field initializer's "account_creation", so each load of the menu begins
        // with the audio/profile path rather than name entry.
        HUD_state = "select_audio";

        double_tap_area = new Rect(64, 0, 352, 320);
        screen_w = Screen.width;
        screen_h = Screen.height;
        // Example: a 1024-pixel-wide screen gives gui_ratio 1.28, so a label declared 350 wide
        // becomes 448 pixels wide.
        gui_ratio = screen_w / 800;
        gui_scale = new Vector3(gui_ratio, gui_ratio, 1);

        panel_x[0] = 0f;
        // Scales the already screen-sized width by gui_ratio again. On a 1024-wide screen this
        // gives 1024 * 1.28 = 1310.72.
        panel_width = screen_w * gui_ratio;
        // This first layout puts panels edge to edge. Once Update drags or animates them, the
        // 50-pixel gap used there takes over.
        panel_x[1] = ((float) panel_x[0]) + panel_width;
        panel_x[2] = ((float) panel_x[0]) + (panel_width * 2);
        animating = 0;
        layout_left = 0;

        // The cast to int truncates. A 768-pixel-high screen gives 345.6, stored as 345.
        headline_height = (int) (screen_h * 0.45f);
        stats_height = 80;

        // Prefills the name field. "user name" is the text that the account_creation Confirm
        // button refuses to submit.
        if (Application.platform == RuntimePlatform.OSXEditor)
            player_name = "Editor.Playa";
        else
            player_name = "user name";
    }

    /// <summary>
    /// Clears the static instance so that a later Awake looks the object up again instead of
    /// keeping a reference to an object that is gone.
    /// </summary>
    public virtual void OnApplicationQuit() {
        instance = null;
        animating = 0;
    }

    /// <summary>
    /// Runs the carousel once per frame. OnGUI runs after Update within a frame, so panels_active
    /// and num_drag_panels come from the previous frame's OnGUI pass.
    /// </summary>
    public virtual void Update () {
        if (panels_active == 1) {
            // A new press stops any running animation, so the panels follow the pointer from where
            // they are instead of jumping.
            if (Input.GetMouseButtonDown(0)) {
                drag_x_start = Input.mousePosition.x;
                drag_x_dist = 0;
                dragging = 1;
                animating = 0;
                prev_mouse_x = Input.mousePosition.x;
            }

            if (Input.GetMouseButton(0)) {
                animating = 0;
                dragging = 1;
                // drag_x_dist measures the whole drag from the press point, for the 20-pixel click
                // test on release. The panel itself moves by the change since the last frame,
                // taken from prev_mouse_x.
                drag_x_dist = (Input.mousePosition.x - drag_x_start);
                panel_x[0] = ((float) panel_x[0]) + ((Input.mousePosition.x - prev_mouse_x));

                // Re-spaces every later panel from panel_x[0] each frame, so the panels move as
                // one strip at panel_width + 50 intervals.
                for (int i = 1; i < num_drag_panels; ++i)
                    panel_x[i] = ((float) panel_x[i - 1]) + panel_width + 50;

                // The direction comes from the total displacement since the press and not from the
                // last frame's motion. Dragging right and then back left past the start point
                // counts as a left swipe.
                if (Input.mousePosition.x > drag_x_start)
                    drag_dir = 1;
                else
                    drag_dir = -1;

                prev_mouse_x = Input.mousePosition.x;
            }

            // On release after a drag of 20 px or more, the target moves exactly one panel in the
            // drag direction, however far the finger went; a shorter press (a click) keeps the
            // panel. The target is clamped to 0..num_drag_panels-1, so swiping past either end
            // snaps back to the end panel.
            if (Input.GetMouseButtonUp(0) && dragging == 1 && animating == 0) {
                if (Mathf.Abs(drag_x_dist) < 20) drag_dir = 0;
                if (drag_dir == 1) {
                    if (current_panel_ID > 0) {
                        closest_target_ID--;
                        closest_target_ID = Mathf.Clamp(closest_target_ID, 0, num_drag_panels - 1);
                    } else {
                        closest_target_ID = 0;
                        closest_target_ID = Mathf.Clamp(closest_target_ID, 0, num_drag_panels - 1);
                    }

                    Debug.Log("ANIMATE RIGHT / PANEL " + current_panel_ID);
                } else if (drag_dir == -1) {
                    if (current_panel_ID < num_drag_panels - 1) {
                        closest_target_ID++;
                        closest_target_ID = Mathf.Clamp(closest_target_ID, 0, num_drag_panels - 1);
                    } else {
                        closest_target_ID = num_drag_panels - 1;
                        closest_target_ID = Mathf.Clamp(closest_target_ID, 0, num_drag_panels - 1);
                    }

                    Debug.Log("ANIMATE LEFT / PANEL " + current_panel_ID);
                }

                // Animation starts even when drag_dir is 0. A short click or a sub-20-pixel drag
                // therefore eases the strip back to the panel it was already aiming at.
                dragging = 0;
                animating = 1;
            }

            if (animating == 1) {
                Debug.Log("ANIMATING TO PANEL " + closest_target_ID);
                // Unity's SmoothStep clamps t to 0..1 and applies 3t² - 2t³. At 60 fps, t = 20 *
                // 0.0167 ≈ 0.33 gives about 0.26, so each frame covers roughly a quarter of the
                // remaining distance. The approach is geometric and never lands exactly.
                panel_x[0] = Mathf.SmoothStep(((float) panel_x[0]), ((float) drag_targets[closest_target_ID]), (20 * Time.deltaTime));
                panel_x[1] = ((float) panel_x[0]) + panel_width + 50;
                panel_x[2] = ((float) panel_x[1]) + panel_width + 50;

                // Because the approach never reaches the target, a 0.25-pixel tolerance ends the
                // animation. Only then does current_panel_ID take the new index, which is when the
                // dot indicators and Confirm buttons change.
                if ((Mathf.Abs(((float) panel_x[0]) - ((float) drag_targets[closest_target_ID])) < 0.25f)) {
                    current_panel_ID = closest_target_ID;
                    animating = 0;
                }
            }
        }
    }

    /// <summary>
    /// Each state below is a separate if, not an else-if. A state set in one block is therefore
    /// drawn by any later block in the same pass. For example, select_audio moves to online_splash,
    /// and online_splash runs immediately.
    /// </summary>
    public virtual void OnGUI () {
        if (csrSkin)
            GUI.skin = csrSkin;
        else
            Debug.Log("StartMenuGUI: GUI Skin object missing!");

        // Turns the iPod music flag off in Player_Profile and falls straight through to
        // online_splash in the same pass.
        if (HUD_state == "select_audio") {
            panels_active = 0;
            Player_Profile.ipod_music_enabled = 0;
            HUD_state = "online_splash";
        }

        // Marks online mode as not selected and asks Player_Profile to check for a stored profile.
        // This repeats on every OnGUI pass for as long as HUD_state stays online_splash.
        if (HUD_state == "online_splash") {
            panels_active = 0;
            PlayerPrefs.SetInt(("mode_selected"), 0);
            Player_Profile.online_enabled = 0;
            Player_Profile.instance.CheckPlayerProfile();
        }

        // Difficulty picker. Panel i stands for skill i + 1, and higher panels are shown as locked
        // until Player_Profile.player_max_skill reaches their level.
        if (HUD_state == "new_game") {
            panels_active = 1;
            num_drag_panels = 3;
            drag_enabled = 1;

            // The first pass after CloseMenu starts the strip two panel slots to the right,
            // (panel_width + 50) * 2, and animates it toward panel 0, so the screen slides in.
            // While init_drag_panels stays 1, this block is skipped.
            if (init_drag_panels == 0) {
                init_drag_panels = 1;
                panel_x[0] = ((panel_width + 50) * 2);
                closest_target_ID = 0;
                current_panel_ID = 0;
                animating = 1;
            }

            // The immediate-mode GUI draws in call order, so the full black backdrop goes first
            // and the panels, icons and texts are painted over it.
            GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
            GUI.Label(new Rect(((float) panel_x[0]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[0]) + 50, headline_height - 145, 256, 256), skill_icon_1);
            GUI.Label(new Rect(((float) panel_x[0]), headline_height, (350 * gui_ratio), 78), "/easy", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[0]), headline_height + 78, (200 * gui_ratio), 30), "difficulty_01", "Subhead_1");

            GUI.Label(new Rect(((float) panel_x[1]), 0, 1024, 1024), panel_bg);

            // The panel 1 subhead switches between its difficulty name and an unlock hint. The
            // Confirm button below uses the same player_max_skill >= 2 threshold.
            if (Player_Profile.player_max_skill >= 2)
                GUI.Label(new Rect(((float) panel_x[1]), headline_height + 78, (256 * gui_ratio), 30), "difficulty_02", "Subhead_1");
            else
                GUI.Label(new Rect(((float) panel_x[1]), headline_height + 78, (550 * gui_ratio), 30), "destroy all 8 Arenas on easy to unlock", "Subhead_1");

            GUI.Label(new Rect((((float) panel_x[1]) + 50), headline_height - 145, 256, 256), skill_icon_2);
            GUI.Label(new Rect(((float) panel_x[1]), headline_height, (512 * gui_ratio), 78), "/hard.core", "Headline_1");

            GUI.Label(new Rect(((float) panel_x[2]), 0, 1024, 1024), panel_bg);
            if (Player_Profile.player_max_skill >= 3)
                GUI.Label(new Rect(((float) panel_x[2]), headline_height + 78, (256 * gui_ratio), 30), "difficulty_03", "Subhead_1");
            else
                GUI.Label(new Rect(((float) panel_x[2]), headline_height + 78, (550 * gui_ratio), 30), "destroy all 8 Arenas on hard.core to unlock", "Subhead_1");

            GUI.Label(new Rect((((float) panel_x[2]) + 50), headline_height - 145, 256, 256), skill_icon_3);
            GUI.Label(new Rect(((float) panel_x[2]), headline_height, (320 * gui_ratio), 78), "/l33t", "Headline_1");
            // Shows the settled panel as a 1-based number, so panel 0 reads "[ DRAG ] // 1".
            GUI.Label(new Rect((((screen_w * 0.55f)) - 210), (headline_height - 32), 100, 16), ("[ DRAG ] // " + ((current_panel_ID + 1))), "Techno_1");

            // The three page dots sit 32 pixels apart around 55% of the screen width. A dot is lit
            // only when its panel is current and the strip has stopped moving. Every unlit dot
            // gets an invisible button over it that jumps to its panel through SwitchPanel.
            if ((current_panel_ID == 0 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(0);
                }

            }

            if ((current_panel_ID == 1 && animating == 0)) {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(1);
                }

            }

            if ((current_panel_ID == 2 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(2);
                }

            }

            // Cancel resets the carousel and moves the camera through CloseMenu. HUD_state itself
            // is not changed here.
            if (GUI.Button(new Rect((((screen_w - 50) - 256)), (screen_h - 100), 128, 64), "", "Button_Cancel")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                UI_AudioController.instance.MotionSFX();
                CloseMenu();
            }

            if (animating == 0) {
                // Panel 0 can always be confirmed. Panel 1 needs player_max_skill >= 2 and panel 2
                // needs >= 3. Example: with player_max_skill 2, panels 0 and 1 show an active
                // Confirm and panel 2 shows the disabled one.
                if ((((current_panel_ID == 0) || (current_panel_ID == 1 && Player_Profile.player_max_skill >= 2)) || (current_panel_ID == 2 && Player_Profile.player_max_skill >= 3))) {
                    if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm")) {
                        UI_AudioController.instance.PrimaryButtonSFX();
                        // Stores skill as panel index + 1, so 1..3, both in the live
                        // Player_Profile field and in PlayerPrefs under "player_skill".
                        Player_Profile.player_skill = current_panel_ID + 1;
                        PlayerPrefs.SetInt(("player_skill"), (current_panel_ID + 1));
                        Debug.Log(("SKILLZ :" + PlayerPrefs.GetInt("player_skill")));
                        // init_drag_panels is left at 1, so controller_select skips its slide-in
                        // block. The reset to panel 0 with animating = 1 made here is what brings
                        // the first controller panel into view once Update runs the carousel
                        // again.
                        current_panel_ID = 0;
                        closest_target_ID = 0;
                        dragging = 0;
                        animating = 1;
                        HUD_state = "controller_select_delay";
                    }
                } else {
                    // Draws the greyed-out style in the Confirm slot. Clicking it does nothing.
                    if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm_Disabled")) {
                    }

                }

            } else {
                if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm_Disabled")) {
                }

            }


        }

        // A pause between the two pickers. panels_active = 0 halts the carousel, and the counter
        // moves on after 10 OnGUI passes, not 10 frames, then resets for the next use.
        if (HUD_state == "controller_select_delay") {
            panels_active = 0;
            current_panel_ID = 0;
            closest_target_ID = 0;
            clear_screen_counter++;
            if (clear_screen_counter == 10) {
                clear_screen_counter = 0;
                HUD_state = "controller_select";
            }

        }

        // Controller picker. It works like the difficulty screen, but all three panels can be
        // confirmed.
        if (HUD_state == "controller_select") {
            panels_active = 1;
            num_drag_panels = 3;
            drag_enabled = 1;

            if (init_drag_panels == 0) {
                init_drag_panels = 1;
                panel_x[0] = ((panel_width + 50) * 2);
                current_panel_ID = 0;
                closest_target_ID = 0;
                dragging = 0;
                animating = 1;
            }

            GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
            GUI.Label(new Rect(((float) panel_x[0]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[0]) + 50, headline_height - 145, 256, 256), controller_icon_1);
            GUI.Label(new Rect(((float) panel_x[0]), headline_height, (550 * gui_ratio), 78), "/retro_arcade", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[0]), headline_height + 78, (600 * gui_ratio), 30), "great for advance strafing and high speed attacks", "Subhead_1");

            GUI.Label(new Rect(((float) panel_x[1]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect((((float) panel_x[1]) + 50), headline_height - 145, 256, 256), controller_icon_2);
            GUI.Label(new Rect(((float) panel_x[1]), headline_height, (350 * gui_ratio), 78), "/dual_stick", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[1]), headline_height + 78, (600 * gui_ratio), 30), "highly manueverable - can shoot in any direction", "Subhead_1");

            GUI.Label(new Rect(((float) panel_x[2]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect((((float) panel_x[2]) + 50), headline_height - 145, 256, 256), controller_icon_3);
            GUI.Label(new Rect(((float) panel_x[2]), headline_height, (550 * gui_ratio), 78), "/arcade.expert", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[2]), headline_height + 78, (600 * gui_ratio), 30), "high speed/rotation version of the retro arcade controller", "Subhead_1");
            GUI.Label(new Rect((((screen_w * 0.55f)) - 210), (headline_height - 32), 100, 16), ("[ DRAG ] // " + ((current_panel_ID + 1))), "Techno_1");

            if ((current_panel_ID == 0 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(0);
                }

            }

            if ((current_panel_ID == 1 && animating == 0)) {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(1);
                }

            }

            if ((current_panel_ID == 2 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(2);
                }

            }

            if (GUI.Button(new Rect((((screen_w - 50) - 256)), (screen_h - 100), 128, 64), "", "Button_Cancel")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                UI_AudioController.instance.MotionSFX();
                CloseMenu();
            }

            // Confirm is offered only while the strip is at rest, so the saved choice is the panel
            // the dots show as current.
            if (animating == 0) {
                if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm")) {
                    UI_AudioController.instance.PrimaryButtonSFX();
                    // Saves the controller scheme as 1..3 under "controller_mode". controller_map
                    // reads it back from PlayerPrefs to choose a diagram.
                    PlayerPrefs.SetInt(("controller_mode"), (current_panel_ID + 1));
                    // Shuts the carousel down before the static controller_map screen. With
                    // num_drag_panels at 0, a drag in Update would move only panel_x[0].
                    num_drag_panels = 0;
                    init_drag_panels = 1;
                    current_panel_ID = 0;
                    closest_target_ID = 0;
                    dragging = 0;
                    animating = 0;
                    drag_enabled = 0;
                    HUD_state = "controller_map";
                }

            } else {
                if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm_Disabled")) {
                }

            }

        }

        if (HUD_state == "controller_map") {
            panels_active = 0;
            animating = 0;
            current_panel_ID = 0;
            GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
            // Schemes 1 and 3 share the first controller diagram, and scheme 2 uses the second.
            // Any other stored value draws only the black backdrop.
            if ((PlayerPrefs.GetInt("controller_mode") == 1 || PlayerPrefs.GetInt("controller_mode") == 3)) {
                GUI.Label(new Rect(layout_left, 0, 1024, 1024), panel_bg);
                GUI.Label(new Rect(layout_left, (headline_height - 200), 1024, 512), controller_map_1_1);
            }

            if (PlayerPrefs.GetInt("controller_mode") == 2) {
                GUI.Label(new Rect(layout_left, 0, 1024, 1024), panel_bg);
                GUI.Label(new Rect(layout_left, (headline_height - 200), 1024, 512), controller_map_2_1);
            }

            if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                animating = 0;
                current_panel_ID = 0;

                // Confirming here leaves the menu scene and loads the "Load_New_Game" level.
                Application.LoadLevel("Load_New_Game");
            }
        }

        // Leaderboard screen. It starts both HTTP fetches the first time it is drawn and reads
        // their parsed results on later passes.
        if (HUD_state == "hgonline_menu") {
            panels_active = 0;
            // Each fetch starts once per menu session, guarded by its called flag. A failed
            // request clears the flag, so the next OnGUI pass starts the request again.
            if (leaderboard_details_called == 0) {
                leaderboard_details_called = 1;
                StartCoroutine(GetLeaderboardDetails());
            }

            if (leaderboard_called == 0) {
                leaderboard_called = 1;
                StartCoroutine(GetLeaderboard());
            }

            // Title screen of the leaderboard section, with a Cancel that leaves through
            // CloseMenu.
            if (hgonline_screen == 1) {
                GUI.Label(new Rect(layout_left, 0, 1024, 1024), panel_bg);
                GUI.Label(new Rect(layout_left, headline_height, (700 * gui_ratio), 78), "/h.grenade_live", "Headline_1");
                GUI.Label(new Rect(layout_left, (headline_height + 78), (300 * gui_ratio), 30), "/system_offline", "Subhead_1");
                if (GUI.Button(new Rect((layout_left + 50), (screen_h - 64 - 80), 128, 64), "", "Button_Cancel")) {
                    UI_AudioController.instance.PrimaryButtonSFX();
                    UI_AudioController.instance.MotionSFX();
                    CloseMenu();
                }

            }

            // The summary block draws whatever the details parser has stored so far. Before a
            // reply arrives the names are empty and the floats print as "0.00:1" and "0.00%".
            if (hgonline_screen >= 2) {
                GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
                GUI.Label(new Rect(0, -3, 512, 512), table_highscores_1);
                GUI.Label(new Rect(50, 20, 480, 60), "CS.ONE_LEADERS", "HK_Menu_Title_Left");
                GUI.Label(new Rect(50, 55, 80, 20), "LEADER", "Body_Text_Blue");
                GUI.Label(new Rect(50, 55 + 12.5f, 80, 20), "HIGHSCORE", "Body_Text_Blue");
                GUI.Label(new Rect(50, (55 + 25), 80, 20), "EFFICIENCY", "Body_Text_Blue");
                GUI.Label(new Rect(50, 55 + 37.5f, 80, 20), "ACCURACY", "Body_Text_Blue");
                GUI.Label(new Rect(130, 55, 80, 20), online_leader_name, "Body_Text_Gray");
                GUI.Label(new Rect(130, 55 + 12.5f, 80, 20), online_leader_score, "Body_Text_Gray");
                GUI.Label(new Rect(130, (55 + 25), 80, 20), ((("" + online_leader_efficiency.ToString("f2"))) + ":1"), "Body_Text_Gray");
                GUI.Label(new Rect(130, 55 + 37.5f, 80, 20), (("" + online_leader_accuracy.ToString("f2")) + "%"), "Body_Text_Gray");
                GUI.Label(new Rect(250, 55, 80, 20), "YOUR RANK", "Body_Text_Blue");
                GUI.Label(new Rect(250, 55 + 12.5f, 80, 20), "NO. PLAYERS", "Body_Text_Blue");
                GUI.Label(new Rect(330, 55, 80, 20), online_ranking, "Body_Text_Gray");
                GUI.Label(new Rect(330, 55 + 12.5f, 80, 20), num_players, "Body_Text_Gray");
                if ((Player_Profile.online_enabled == 1 && leaderboard_loaded == 1)) {
                    current_page = hgonline_screen - 1;
                    Debug.Log(("num_pages " + num_pages));
                    Debug.Log(("current_page " + current_page));
                    // Page p covers ranks (p-1)*7+1 to (p-1)*7+7. Page 1 gives 1..7, for which the
                    // branch only changes the caption. Page 3 gives 15..21.
                    if (current_page == 1) {
                        GUI.Label(new Rect(250, 16, 250, 30), "VIEWING TOP 7", "Technoid_14_Blue_Left");
                        start_score = 1;
                        end_score = 7;
                    } else {
                        start_score = ((current_page - 1) * 7) + 1;
                        end_score = ((current_page - 1) * 7) + 7;
                        GUI.Label(new Rect(250, 16, 250, 30), ((("VIEWING " + start_score) + " - ") + end_score), "Technoid_14_Blue_Left");
                    }

                    int start_y = 120;
                    int row_height = 20;
                    int rank = start_score;
                    int row = 0;
                    Debug.Log("start_score " + start_score);
                    Debug.Log("end_score " + end_score);
                    // A short last page (or a reply with fewer pairs than num_rows) stops early.
                    for (int i = start_score; i <= end_score && i <= leaderboard_names.Count && i <= leaderboard_scores.Count; i++) {
                        Debug.Log("ROW NUM " + i);
                        // Rows are 20 pixels apart from y 120, so the seventh row (row 6) is drawn
                        // at y 240.
                        int row_y = start_y + (row * row_height);
                        // Ranks are 1-based and the lists are 0-based, hence rank - 1. Names and
                        // scores pair up by index, so both lists must be filled in the same order.
                        GUI.Label(new Rect(50, row_y, 200, 20), ((rank + ". ") + leaderboard_names[rank - 1]), "Technoid_14_Gray");
                        GUI.Label(new Rect(250, row_y, 200, 20), ("" + leaderboard_scores[rank - 1]), "Technoid_14_Gray");

                        rank++;
                        row++;
                    }

                    int pageview_start_x = 200;
                    for (int page = 1; page <= num_pages; page++) {
                        // The page dots start at x 207 for page 1 and move 7 pixels per page. The
                        // lit dot is the page currently shown.
                        int dot_x = pageview_start_x + (page * 7);
                        if (page == hgonline_screen - 1) {
                            GUI.Label(new Rect(dot_x, 275, 16, 16), page_view_on);
                        } else {
                            GUI.Label(new Rect(dot_x, 275, 16, 16), page_view_off);
                        }

                    }

                }

            }

            // The side buttons step through screens 1..num_pages+1 and wrap at both ends. With
            // num_pages 3, Left on screen 1 goes to 4 and Right on screen 4 goes to 1. They appear
            // only once at least one row has been reported.
            if (((Player_Profile.online_enabled == 1 && leaderboard_loaded == 1) && num_rows > 0)) {
                if (GUI.Button(new Rect(0, 50, 64, 256), "", "Side_Button_Left")) {
                    UI_AudioController.instance.SecondaryButtonSFX();
                    hgonline_screen--;
                    Debug.Log(("LEADERBOARD SCREEN " + hgonline_screen));
                    if (hgonline_screen < 1) {
                        hgonline_screen = (num_pages + 1);
                    }

                }

                if (GUI.Button(new Rect((Screen.width - 64), 50, 64, 256), "", "Side_Button_Right")) {
                    UI_AudioController.instance.SecondaryButtonSFX();
                    hgonline_screen++;
                    Debug.Log(("LEADERBOARD SCREEN " + hgonline_screen));
                    if (hgonline_screen > (num_pages + 1)) {
                        hgonline_screen = 1;
                    }

                }

            }

        }

        // Profile screen. Panel 0 shows identity and rank, panel 1 shows the stats grid, and panel
        // 2 shows a static high-score caption.
        if (HUD_state == "profile_menu") {
            panels_active = 1;
            num_drag_panels = 3;
            drag_enabled = 1;

            if (init_drag_panels == 0) {
                init_drag_panels = 1;
                panel_x[0] = ((panel_width + 50) * 2);
                current_panel_ID = 0;
                closest_target_ID = 0;
                animating = 1;
            }

            GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
            GUI.Label(new Rect(((float) panel_x[0]), 0, 1024, 1024), panel_bg);
            int rank;
            if (Player_Profile.instance) {
                // rank_level selects one of six rank icons. Values outside 1..6 draw no icon. The
                // same selection is repeated for panel 1.
                rank = Player_Profile.rank_level;

                if (rank == 1)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_1);
                else if (rank == 2)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_2);
                else if (rank == 3)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_3);
                else if (rank == 4)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_4);
                else if (rank == 5)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_5);
                else if (rank == 6)
                    GUI.Label(new Rect(((float) panel_x[0]) + 30, stats_height - 15, 160, 160), rank_icon_6);

            }

            GUI.Label(new Rect(((float) panel_x[0]), headline_height, (700 * gui_ratio), 78), ("/" + Player_Profile.player_name), "Headline_1");
            GUI.Label(new Rect(((float) panel_x[0]), headline_height + 78, (250 * gui_ratio), 30), "player_profile", "Subhead_1");
            // The achievement total is fixed text. Only the unlocked count comes from
            // Player_Profile.
            GUI.Label(new Rect(((float) panel_x[0]), ((headline_height + 78) + 28), (400 * gui_ratio), 30), (("achievements/ " + Player_Profile.player_achievements_unlocked) + " of 30"), "Subhead_1");
            GUI.Label(new Rect(((float) panel_x[0]), (((headline_height + 78) + 28) + 28), (300 * gui_ratio), 30), ("career_multiplier/ " + Player_Profile.rank_level), "Subhead_1");
            GUI.Label(new Rect(((float) panel_x[1]), 0, 1024, 1024), panel_bg);
            int rank_view;
            if (Player_Profile.instance) {
                rank_view = Player_Profile.rank_level;

                if (rank_view == 1)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_1);
                else if (rank_view == 2)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_2);
                else if (rank_view == 3)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_3);
                else if (rank_view == 4)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_4);
                else if (rank_view == 5)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_5);
                else if (rank_view == 6)
                    GUI.Label(new Rect(((float) panel_x[1]) + 30, stats_height - 15, 160, 160), rank_icon_6);

            }

            GUI.Label(new Rect(((float) panel_x[1]), headline_height, (400 * gui_ratio), 78), ("" + Player_Profile.player_highscore), "Headline_1");
            GUI.Label(new Rect(((float) panel_x[1]), headline_height + 78, (250 * gui_ratio), 30), "highscore+stats", "Subhead_1");
            GUI.Label(new Rect(((float) panel_x[1]), ((headline_height + 78) + 28), (400 * gui_ratio), 30), "placeholder/ ", "Subhead_1");

            // The stats grid has two label columns at +140 and +400 and two value columns at +300
            // and +550 from the panel's left edge, with rows 28 pixels apart starting at
            // stats_height.
            GUI.Label(new Rect(((float) panel_x[1]) + 140, stats_height, 80, 20), "skill_level /", "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 140, stats_height + 28, 80, 20), "kills /", "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 140, stats_height + 56, 80, 20), "deaths /", "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 140, stats_height + 84, 80, 20), "efficiency /", "Stats_1");

            GUI.Label(new Rect(((float) panel_x[1]) + 300, stats_height, 80, 20), ("" + Player_Profile.rank_level), "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 300, stats_height + 28, 80, 20), ("" + Player_Profile.player_kills), "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 300, stats_height + 56, 80, 20), ("" + Player_Profile.player_deaths), "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 300, stats_height + 84, 80, 20), ("" + ((Player_Profile.player_efficiency.ToString("f2")) + ":1")), "Stats_1");

            GUI.Label(new Rect(((float) panel_x[1]) + 400, stats_height, 80, 20), "shots /", "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 400, stats_height + 28, 80, 20), "hits /", "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 400, stats_height + 56, 80, 20), ("accuracy /"), "Stats_1");
            GUI.Label(new Rect(((float) panel_x[1]) + 400, stats_height + 84, 80, 20), ("time /"), "Stats_1");

            GUI.Label(new Rect((float) panel_x[1] + 550, stats_height, 80, 20), ("" + Player_Profile.player_shots), "Stats_1");
            GUI.Label(new Rect((float) panel_x[1] + 550, stats_height + 28, 80, 20), ("" + Player_Profile.player_hits), "Stats_1");
            // Accuracy and efficiency are printed with two decimals, for example 41.5 becomes
            // "41.50%".
            GUI.Label(new Rect((float) panel_x[1] + 550, stats_height + 56, 80, 20), ("" + ((Player_Profile.player_accuracy.ToString("f2")) + "%")), "Stats_1");

            // Time is rounded to whole seconds, then split into hours and leftover minutes. For
            // example, 7500 s gives 125 min, then 2 hours and 5 minutes, shown as "2 hrs 5 min".
            // player_game_time is taken as seconds.
            int total_seconds = (int) Mathf.Round(Player_Profile.player_game_time);
            int total_minutes = total_seconds / 60;
            int hours = total_minutes / 60;
            int minutes = total_minutes - (hours * 60);

            GUI.Label(new Rect((float) panel_x[1] + 550, stats_height + 84, 80, 20), ("" + (hours + " hrs " + minutes) + " min"), "Stats_1");

            GUI.Label(new Rect(((float) panel_x[2]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[2]), headline_height, (700 * gui_ratio), 78), "/high_scores", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[2]), headline_height + 78, (300 * gui_ratio), 30), "/system_offline", "Subhead_1");
            GUI.Label(new Rect((((screen_w * 0.55f)) - 160), (headline_height - 32), 100, 16), ("[ DRAG ] // " + ((current_panel_ID + 1))), "Techno_1");

            if ((current_panel_ID == 0 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(0);
                }

            }

            if ((current_panel_ID == 1 && animating == 0)) {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(1);
                }

            }

            if ((current_panel_ID == 2 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(2);
                }

            }

            if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Cancel")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                UI_AudioController.instance.MotionSFX();
                CloseMenu();
            }

        }

        // Credits screen: three carousel panels, each with a logo texture and fixed credit text,
        // navigated like the other panel screens.
        if (HUD_state == "credits_menu") {
            panels_active = 1;
            num_drag_panels = 3;
            drag_enabled = 1;

            if (init_drag_panels == 0) {
                init_drag_panels = 1;
                panel_x[0] = ((panel_width + 50) * 2);
                current_panel_ID = 0;
                closest_target_ID = 0;
                animating = 1;
            }

            GUI.Label(new Rect(0, -3, 1024, 1024), black_bg);
            GUI.Label(new Rect(((float) panel_x[0]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[0]) + 50, headline_height - 150, 512, 128), logo_hgrenade);
            GUI.Label(new Rect(((float) panel_x[0]), headline_height, (500 * gui_ratio), 78), "/game_dev", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[0]), headline_height + 78, (500 * gui_ratio), 30), "GAME DESIGN, ARTWORK + PROGRAMMING", "Subhead_1");
            GUI.Label(new Rect(((float) panel_x[0]), ((headline_height + 78) + 28), (256 * gui_ratio), 30), "alex_rowan", "Subhead_1");

            GUI.Label(new Rect(((float) panel_x[1]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[1]) + 50, headline_height - 150, 512, 128), logo_dortavan);
            GUI.Label(new Rect(((float) panel_x[1]), headline_height, (400 * gui_ratio), 78), "/music", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[1]), headline_height + 78, (512 * gui_ratio), 30), "MUSIC, SOUND EFFECTS + VOICE OVERS", "Subhead_1");
            GUI.Label(new Rect(((float) panel_x[1]), ((headline_height + 78) + 28), (300 * gui_ratio), 30), "DJ SAMPLEBEAT / JANE ROE", "Subhead_1");

            GUI.Label(new Rect(((float) panel_x[2]), 0, 1024, 1024), panel_bg);
            GUI.Label(new Rect(((float) panel_x[2]) + 50, headline_height - 150, 256, 256), logo_unity);
            GUI.Label(new Rect(((float) panel_x[2]), headline_height, (650 * gui_ratio), 78), "/game_engine", "Headline_1");
            GUI.Label(new Rect(((float) panel_x[2]), headline_height + 78, (256 * gui_ratio), 30), "UNITY 3D", "Subhead_1");
            GUI.Label(new Rect((((screen_w * 0.55f)) - 160), (headline_height - 32), 100, 16), ("[ DRAG ] // " + ((current_panel_ID + 1))), "Techno_1");

            if ((current_panel_ID == 0 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) - 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(0);
                }

            }

            if ((current_panel_ID == 1 && animating == 0)) {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect(((screen_w * 0.55f)), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(1);
                }

            }

            if ((current_panel_ID == 2 && animating == 0)) {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_on);
            } else {
                GUI.Label(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), panel_dot_off);
                if (GUI.Button(new Rect((((screen_w * 0.55f)) + 32), (headline_height - 40), 32, 32), "", "Invisible_Button")) {
                    SwitchPanel(2);
                }

            }

            if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Cancel")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                UI_AudioController.instance.MotionSFX();
                CloseMenu();
            }

        }

        // Drawn after all HUD_state screens, so the overlay covers whatever screen was drawn
        // before it in this pass.
        if (network_state == "connecting") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect(((Screen.width / 2) - 200), 90, 400, 50), "../ CONNECTING TO HG_SERVER /..", "Technoid_14_Gray_Centered");
            int center_x = (Screen.width / 2) - 32;
            int center_y = (Screen.height / 2) - 32;
            // Spinner frames by counter: 0..5 shows network_connect_4, 6..10 shows
            // network_connect_3, 11..15 shows network_connect_2, and 16..19 shows
            // network_connect_1. The counter resets at 20, so each cycle takes 20 OnGUI passes.
            if (network_counter <= 5)
                GUI.Label(new Rect(center_x, center_y, 64, 64), network_connect_4);

            if (network_counter >= 6 && network_counter <= 10)
                GUI.Label(new Rect(center_x, center_y, 64, 64), network_connect_3);

            if (network_counter >= 11 && network_counter <= 15)
                GUI.Label(new Rect(center_x, center_y, 64, 64), network_connect_2);

            if (network_counter >= 16)
                GUI.Label(new Rect(center_x, center_y, 64, 64), network_connect_1);

            network_counter = network_counter + 1;
            if (network_counter == 20)
                network_counter = 0;
        }

        // Name entry. The Cancel slot only shows a disabled button, so Confirm is the only way
        // forward from here.
        if (HUD_state == "account_creation") {
            panels_active = 0;
            GUI.Label(new Rect(0, 0, 1024, 1024), black_bg);
            GUI.Label(new Rect(layout_left, headline_height, (500 * gui_ratio), 78), "/new_user", "Headline_1");
            // TextField limits typing to 15 characters. The returned string is stored back into
            // player_name on each pass, which is how the typed text persists.
            player_name = GUI.TextField(new Rect(layout_left, (headline_height + 78), (400 * gui_ratio), 32), player_name, 15);
            if (GUI.Button(new Rect((((screen_w - 50) - 256)), (screen_h - 100), 128, 64), "", "Button_Cancel_Disabled")) {
            }

            if (GUI.Button(new Rect((((screen_w - 50) - 128)), (screen_h - 100), 128, 64), "", "Button_Confirm")) {
                UI_AudioController.instance.PrimaryButtonSFX();
                UI_AudioController.instance.MotionSFX();
                // An empty name or the untouched placeholder is ignored without feedback. Any
                // other name goes to Player_Profile, which decides the next state.
                if ((!String.IsNullOrEmpty(player_name) && player_name != "user name"))
                    Player_Profile.instance.CheckPlayerName(player_name);
            }

        }



        // Each account error screen returns to name entry on a one-finger double tap, polled on
        // every OnGUI pass. This one also waits until Time.time reaches doubletap_delay and clears
        // the typed name.
        if (HUD_state == "account_creation_error_1") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "ACCOUNT CREATION / ERROR", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), "Player name needs to be 15 characters or less - please try again.", "Arial_White_12");
            if (Time.time >= doubletap_delay) {
                if (Input.touchCount == 1) {
                    if (Input.GetTouch(0).tapCount == 2) {
                        player_named_entered = 0;
                        player_name = "";
                        player_name_string = "";
                        HUD_state = "account_creation";
                    }

                }

            }

            GUI.Label(new Rect(((Screen.width / 2) - 150), Screen.height - 40, 300, 80), "DOUBLE TAP [ BACK ]", "Technoid_14_Blue");
        }

        if (HUD_state == "account_creation_error_2") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "ACCOUNT CREATION / ERROR", "Technoid_14_Gray_Centered");
            // Errors 2 and 3 keep player_name, so this message can show the rejected name and the
            // field still holds it after going back.
            GUI.Label(new Rect(85, 115, 305, 100), (("Player name " + player_name) + " already in use - please try again"), "Arial_White_12");
            if (Input.touchCount == 1) {
                if (Input.GetTouch(0).tapCount == 2) {
                    player_named_entered = 0;
                    player_name_string = "";
                    HUD_state = "account_creation";
                }

            }

            GUI.Label(new Rect(((Screen.width / 2) - 150), Screen.height - 40, 300, 80), "DOUBLE TAP [ BACK ]", "Technoid_14_Blue");
        }

        if (HUD_state == "account_creation_error_3") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "ACCOUNT CREATION / ERROR", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), "Nice try tool! Haha. Player name not allowed - please try again", "Arial_White_12");
            if (Input.touchCount == 1) {
                if (Input.GetTouch(0).tapCount == 2) {
                    player_named_entered = 0;
                    player_name_string = "";
                    HUD_state = "account_creation";
                }

            }

            GUI.Label(new Rect(((Screen.width / 2) - 150), Screen.height - 40, 300, 80), "DOUBLE TAP [ BACK ]", "Technoid_14_Blue");
        }

        if (HUD_state == "account_creation_success") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "ACCOUNT CREATED", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), ((("h.grenade online profile " + Player_Profile.player_name) + " created.")), "Arial_White_12");
            GUI.Label(new Rect(((Screen.width / 2) - 150), Screen.height - 40, 300, 80), "DOUBLE TAP [ CONT ]", "Technoid_14_Blue");
            if (Input.touchCount == 1) {
                if (Input.GetTouch(0).tapCount == 2) {
                    // Only raises Player_Profile.ready. HUD_state is not changed here, so the
                    // screen stays up until other code moves it on.
                    Player_Profile.ready = 1;
                }

            }

        }

        if (HUD_state == "account_recovery") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "ACCOUNT RECOVERY", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), ("Your local profile will be updated from your online account under the name " + Player_Profile.player_name), "Arial_White_12");
            if (Input.touchCount == 1) {
                if (Input.GetTouch(0).tapCount == 2) {
                    // The coroutine is started on Player_Profile's instance, so it keeps running
                    // on that object. It clears HUD_state as it starts, so the double tap starts
                    // it once.
                    Player_Profile.instance.StartCoroutine_Auto(Player_Profile.instance.RecoverAccount(Player_Profile.player_name));
                }

            }

            GUI.Label(new Rect(((Screen.width / 2) - 150), (Screen.height - 40), 300, 80), "DOUBLE TAP [ CONT ]", "Technoid_14_Blue");
        }

        if (HUD_state == "account_recovery_success") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect(((Screen.width / 2) - 200), 90, 400, 50), "ACCOUNT SYNCED", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), ((("Local profile " + Player_Profile.player_name) + " has been synced your online account.")), "Arial_White_12");
            GUI.Label(new Rect(((Screen.width / 2) - 150), (Screen.height - 40), 300, 80), "DOUBLE TAP [ CONT ]", "Technoid_14_Blue");
            if (Input.touchCount == 1) {
                if (Input.GetTouch(0).tapCount == 2) {
                    // Hands control back to Player_Profile.Ready. A held double tap can call it on
                    // more than one OnGUI pass.
                    Player_Profile.instance.Ready();
                }

            }

        }

        if (HUD_state == "network_error") {
            panels_active = 0;
            GUI.Label(new Rect(0, -5, 512, 512), network_window_bg);
            GUI.Label(new Rect((((Screen.width / 2)) - 200), 90, 400, 50), "H.GRENADE ONLINE", "Technoid_14_Gray_Centered");
            GUI.Label(new Rect(85, 115, 305, 100), "Network Error/Connection timeout. Please make sure that you are connected to Edge, 3G or Wi-Fi and try again or just play offline.", "Arial_White_12");
            // Retry restores the state string that Player_Profile recorded for the failed
            // connection, so the screen that was waiting is drawn again.
            if (GUI.Button(new Rect(96, 180, 144, 40), "RETRY", "Technoid_Button_Style")) {
                UI_AudioController.instance.SecondaryButtonSFX();
                HUD_state = Player_Profile.connection_attempt;
            }

            if (GUI.Button(new Rect(241, 180, 144, 40), "OFFLINE", "Technoid_Button_Style")) {
                UI_AudioController.instance.SecondaryButtonSFX();
                // Offline records mode_selected 1 (online_splash records 0), turns online play off
                // and reruns the profile check.
                PlayerPrefs.SetInt(("mode_selected"), 1);
                Player_Profile.online_enabled = 0;
                Player_Profile.instance.CheckPlayerProfile();
            }
        }
    }

    /// <summary>
    /// Rect.Contains counts the left and top edges as inside and the right and bottom edges as
    /// outside. With double_tap_area, x from 64 up to but not including 416 matches.
    /// </summary>
    public virtual bool CheckTriggerArea(Vector2 touchPosition, Rect trigger) {
        return trigger.Contains(touchPosition);
    }

    /// <summary>
    /// Clearing init_drag_panels makes the next carousel screen run its slide-in again from two
    /// slots to the right.
    /// </summary>
    public virtual void CloseMenu() {
        init_drag_panels = 0;
        drag_enabled = 0;
        UI_Menu_Camera.instance.Move_Camera("main_menu");
    }

    /// <summary>
    /// Jumps the carousel straight to a panel, as the page dots do. The move happens in Update's
    /// animation branch, and only while panels_active is 1.
    /// </summary>
    public virtual void SwitchPanel(int panel_ID) {
        closest_target_ID = panel_ID;
        dragging = 0;
        animating = 1;
    }

    /// <summary>
    /// Parses a reply of the form key=value&amp;key=value. Unknown keys, and pieces with no "=",
    /// are skipped. Only the text between the first and second "=" is kept as the value. The loaded
    /// flag is set even when no key matched.
    /// </summary>
    public virtual void LeaderDetailsToArray(string reply) {
        foreach (string pair in reply.Split('&')) {
            // split the message sent
            if (pair.IndexOf("=") != -1) {
                string[] key_value = pair.Split('=');
                string key = key_value[0];
                string value = key_value[1];
                if (key == "player_ranking") {
                    online_ranking = value;
                }

                if (key == "next_rank_score") {
                    online_next_rank_score = value;
                }

                if (key == "num_players") {
                    num_players = value;
                }

                if (key == "leader_name") {
                    online_leader_name = value;
                }

                if (key == "leader_score") {
                    online_leader_score = value;
                }

                if (key == "leader_efficiency") {
                    // Efficiency and accuracy are stored as floats for two-decimal display. The
                    // other values stay as the reply's text.
                    online_leader_efficiency = UnityScript.Lang.UnityBuiltins.parseFloat(value);
                }

                if (key == "leader_accuracy") {
                    online_leader_accuracy = UnityScript.Lang.UnityBuiltins.parseFloat(value);
                }
            }

        }

        leaderboard_details_loaded = 1;
    }

    /// <summary>
    /// Requests the leader summary and the player's own ranking. The player's UDID and a random
    /// refresh number in 10000..49999 go into the query string, so repeated requests use different
    /// URLs.
    /// </summary>
    public virtual IEnumerator GetLeaderboardDetails() {
        int refresh = UnityEngine.Random.Range(10000, 50000);
        string leaderUrl = "http://live.leaderboard.example/connect/cs_get_leaderboard_details.php?player_UDID=" + Player_Profile.player_UDID + "&refresh=" + refresh;
        WWW ld_get = new WWW(leaderUrl);
        // Yielding the WWW suspends the coroutine until the download finishes or fails. The
        // following lines run on a later frame.
        yield return ld_get;

        if (!String.IsNullOrEmpty(ld_get.error)) {
            Debug.Log(("There was an error getting the leader: " + ld_get.error));
            leaderboard_details_called = 0;
        } else {
            LeaderDetailsToArray(ld_get.text);
        }

    }

    /// <summary>
    /// Requests the full highscore list with no query parameters and passes the reply text to
    /// HighscoresToArray.
    /// </summary>
    public virtual IEnumerator GetLeaderboard() {
        Debug.Log("GET LEADERBOARD DATA");

        string highscoreUrl = "http://live.leaderboard.example/connect/cs_get_leaderboard.php";
        WWW hs_get = new WWW(highscoreUrl);
        yield return hs_get;

        if (!String.IsNullOrEmpty(hs_get.error)) {
            Debug.Log(("There was an error getting the high score: " + hs_get.error));
            leaderboard_called = 0;
        } else {
            HighscoresToArray(hs_get.text);
        }

    }

    /// <summary>
    /// Uses the same key=value&amp;... format as the details reply. num_rows sets the page count,
    /// and each player_name or player_score pair is appended to its list in reply order.
    /// </summary>
    public virtual void HighscoresToArray(string reply) {
        foreach (string pair in reply.Split('&')) {
            // split the message sent
            if (pair.IndexOf("=") != -1) {
                string[] key_value = pair.Split('=');
                string key = key_value[0];
                string value = key_value[1];
                Debug.Log("Key: " + key + ", Value: " + value);
                if (key == "num_rows") {
                    num_rows = UnityScript.Lang.UnityBuiltins.parseInt(value);
                    // A partial last page counts: 20 rows give 3 pages, and so do 21.
                    num_pages = (num_rows + 6) / 7;
                }

                if (key == "player_name") {
                    // Names and scores go into separate lists, so the reply must list them in
                    // matching order for row n to pair them. Nothing in this class clears either
                    // list.
                    leaderboard_names.Add(value);
                }

                if (key == "player_score") {
                    leaderboard_scores.Add(value);
                }
            }

        }

        leaderboard_loaded = 1;
    }

    /// <summary>
    /// Builds the default panel positions and the carousel targets from panel_width. The targets
    /// work out to drag_targets[i] = -i * (panel_width + 50). With panel_width 1000, targets are 0,
    /// -1050 and -2100, and reaching target i puts panel i at x 0.
    /// </summary>
    public virtual void Main() {
        int i;
        for (i = 0; i < panel_x.length; i++) {
            panel_x[i] = panel_width * (i + 1);
        }

        for (i = 0; i < drag_targets.length; i++) {
            if (i == 0) {
                // Index 0 also reaches the else branch below, which stores (-panel_width - 50) *
                // 0, so its target stays 0.
                drag_targets[i] = 0f;
            }

            if (i == 1) {
                drag_targets[i] = (-panel_width - 50);
            } else {
                drag_targets[i] = ((-panel_width - 50) * i);
            }

        }

    }
}
