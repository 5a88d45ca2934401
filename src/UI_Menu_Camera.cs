/*
 * Moves the main menu camera between fixed poses for the main menu and four submenus, and turns
 * hover and clicks on four named buttons into those moves. While touch tracking is on, Update
 * raycasts from the mouse and lights the hovered button. On a left-button press it stops tracking
 * and starts ClickDelay, which calls Move_Camera after a quarter second. Move_Camera clears the
 * shared HUD state, picks a target pose and speed, and sets moving. Update then eases the camera
 * toward the target each frame, sets the submenu's HUD state when near, and ends the move when
 * close. State is shared through statics on UI_Menus and UI_MouseOrbit.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class UI_Menu_Camera : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the first UI_Menu_Camera found when none is stored yet, and cleared again in
	/// OnApplicationQuit.
	/// </summary>
	public static UI_Menu_Camera instance;
	[HideInInspector]
	public Transform cameraTransform;
	
	/// <summary>
	/// Nonzero while the camera is easing toward target_position; Move_Camera sets it to 1, and
	/// Update sets it back to 0 on arrival.
	/// </summary>
	int moving = 0;
	/// <summary>
	/// Interpolation rate per second used in Update: 2 for the main menu move and 3.5 for every
	/// submenu move.
	/// </summary>
	float smooth = 2;
	
	/// <summary>
	/// Fixed camera poses, one pair per menu; Move_Camera copies a pair into target_position and
	/// target_rotation.
	/// </summary>
	Vector3 main_menu_position = new Vector3(0,0,-4);
	Quaternion main_menu_rotation = Quaternion.Euler(0,0,0);
	bool main_menu_orbit = true;
	
	Vector3 new_game_position = new Vector3(-1.63f, 4.5f,-1.5f);
	Quaternion new_game_rotation = Quaternion.Euler(0,45,0);
	
	Vector3 hgonline_position = new Vector3(10,0,-9.75f);
	Quaternion hgonline_rotation = Quaternion.Euler(0,0,0);
	
	Vector3 profile_position = new Vector3(-10,0,-9.75f);
	Quaternion profile_rotation = Quaternion.Euler(0,0,0);

	Vector3 credits_position = new Vector3(-0.23f,-6.8f,-7.82f);
	Quaternion credits_rotation = Quaternion.Euler(0,0,0);
	
	int new_game_loaded = 0;
	
	Vector3 target_position = new Vector3(0,0,-4);
	Quaternion target_rotation = Quaternion.Euler(0,0,0);
	/// <summary>
	/// next_menu is the menu being moved to; current_menu takes its value when Update sets a
	/// submenu's HUD state or when the move ends.
	/// </summary>
	string current_menu = string.Empty;
	string next_menu = string.Empty;
	
	/// <summary>
	/// True only after a move to the main menu; on arrival it re-locks UI_MouseOrbit and turns
	/// button tracking back on.
	/// </summary>
	bool mouse_orbit = true;
	
	//High score Stuff
	int high_scores_loaded = 0;
	
	public Texture btn_texture_off;
	public Texture btn_texture_on;
	
	GameObject button_1;
	GameObject button_2;
	GameObject button_3;
	GameObject button_4;
	
	/// <summary>
	/// tracking_touch enables hover and click handling in Update; button_down records which button
	/// (1 to 4) was last pressed, and ResetButtons sets it back to 0.
	/// </summary>
	int tracking_touch = 0;
	int button_down = 0;
	
	//GUI Stuff
	public static int GUI_active = 0;
	public static int GUI_state_change = 0;
	
	bool show_new_game = false;
	bool show_high_scores = false;
	bool show_achievements = false;
	
	public virtual void Awake() {
		if (!instance)
			instance = (UI_Menu_Camera) FindObjectOfType(typeof(UI_Menu_Camera));
			
    }
	
	public virtual void OnApplicationQuit()
	{
	    instance = null;
	}
		
	public virtual void Start() {
		cameraTransform = transform;
		button_1 = GameObject.Find("button_1");
		button_2 = GameObject.Find("button_2");
		button_3 = GameObject.Find("button_3");
		button_4 = GameObject.Find("button_4");
		
		// Resets the shared UI_Menus leaderboard flags to 0 and its screen indices to 1 each time
		// this camera starts.
		UI_Menus.leaderboard_details_called = 0;
		UI_Menus.leaderboard_called = 0;
		UI_Menus.leaderboard_loaded = 0;
		UI_Menus.leaderboard_details_loaded = 0;
		UI_Menus.hgonline_screen = 1;
		UI_Menus.credits_screen = 1;
		UI_Menus.profile_screen = 1;
	}
		
	public virtual void Update() {
		
		if (moving != 0){
			// Blending from the current pose by deltaTime times smooth closes a fixed share of the
			// remaining gap each frame. At 60 fps with smooth 3.5 that share is about 0.058, so
			// the camera slows as it nears the target and never lands exactly on it.
			cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, target_rotation, Time.deltaTime * smooth);
	        cameraTransform.position = Vector3.Lerp(cameraTransform.position,target_position, Time.deltaTime * smooth);
			
			float distToTarget = Vector3.Distance(target_position, cameraTransform.position);
	        // Because the ease never quite reaches the target, the move counts as finished once
	        // the camera is within 0.025 units.
	        if (distToTarget <= 0.025f){
				moving = 0;
				current_menu = next_menu;
				if (mouse_orbit){
					UI_MouseOrbit.lock_to_target = 1;
					tracking_touch = 1;
				}
			}
			
			// Submenus switch their HUD state once, early, within 0.5 units, so a screen the menu has
			// moved on to (after Confirm) is kept; the main menu has no HUD state.
			if (distToTarget <= 0.5f && next_menu != "main_menu" && UI_Menus.HUD_state == ""){
				
				current_menu = next_menu;
				if (current_menu == "new_game_menu") UI_Menus.HUD_state = "new_game";
				if (current_menu == "hgonline_menu" && high_scores_loaded == 0) UI_Menus.HUD_state = "hgonline_menu";
				
				if (current_menu == "profile_menu"){
					UI_Menus.profile_screen = 1;
					UI_Menus.HUD_state = "profile_menu";
				}
				if (current_menu == "credits_menu"){
					UI_Menus.credits_screen = 1;
					UI_Menus.HUD_state = "credits_menu";
				}
			}
		}
		
		if (tracking_touch == 1){
			
			// Uses the mouse position rather than Input.touches, with a ray length of 200 units.
			Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit _hit = new RaycastHit();
			
			if (Physics.Raycast(_ray, out _hit, 200)){
				switch (_hit.collider.name){
				
					case "button_1":
						button_1.renderer.material.mainTexture = btn_texture_on;
						button_2.renderer.material.mainTexture = btn_texture_off;
						button_3.renderer.material.mainTexture = btn_texture_off;
						button_4.renderer.material.mainTexture = btn_texture_off;
						
						// Clearing tracking_touch on the press stops further hover and repeat
						// clicks while the delayed move runs; only a main menu move, or arrival
						// with mouse_orbit set, turns it back on.
						if (Input.GetMouseButton(0)){
							tracking_touch = 0;
							StartCoroutine(ClickDelay("new_game_menu"));
							button_down = 1;
						}
						break;
						
					case "button_2":
						button_1.renderer.material.mainTexture = btn_texture_off;
						button_2.renderer.material.mainTexture = btn_texture_on;
						button_3.renderer.material.mainTexture = btn_texture_off;
						button_4.renderer.material.mainTexture = btn_texture_off;
						
						if (Input.GetMouseButton(0)){
							tracking_touch = 0;
							StartCoroutine(ClickDelay("profile_menu"));
							
							button_down = 2;
						}
						break;
					
					case "button_3":
						button_1.renderer.material.mainTexture = btn_texture_off;
						button_2.renderer.material.mainTexture = btn_texture_off;
						button_3.renderer.material.mainTexture = btn_texture_on;
						button_4.renderer.material.mainTexture = btn_texture_off;
						
						if (Input.GetMouseButton(0)){
							tracking_touch = 0;
							StartCoroutine(ClickDelay("hgonline_menu"));
							button_down = 3;
						}
						break;
						
					case "button_4":
						button_1.renderer.material.mainTexture = btn_texture_off;
						button_2.renderer.material.mainTexture = btn_texture_off;
						button_3.renderer.material.mainTexture = btn_texture_off;
						button_4.renderer.material.mainTexture = btn_texture_on;
						
						if (Input.GetMouseButton(0)){
							tracking_touch = 0;
							StartCoroutine(ClickDelay("credits_menu"));
							button_down = 4;
						}
						break; 
				}					
	    	}else{
				// Nothing is under the pointer, so every button goes back to its off texture.
				ResetButtons();
			} 
		}
	}
	
	/// <summary>
	/// Waits 0.25 seconds, then releases UI_MouseOrbit's lock, starts the move and turns all
	/// buttons off.
	/// </summary>
	public virtual IEnumerator ClickDelay(object menu) {
		yield return new WaitForSeconds(0.25f);
		UI_MouseOrbit.lock_to_target = 0;
		Move_Camera(menu);
		ResetButtons();
	}
	
	public virtual void ResetButtons() {
		button_1.renderer.material.mainTexture = btn_texture_off;
		button_2.renderer.material.mainTexture = btn_texture_off;
		button_3.renderer.material.mainTexture = btn_texture_off;
		button_4.renderer.material.mainTexture = btn_texture_off;
		button_down = 0;
	}
	
	public virtual void Move_Camera(object menu) {
		
		// An empty HUD state is the condition Update checks before setting the new submenu's
		// state, so it is cleared here on every move.
		UI_Menus.HUD_state = string.Empty;
		
		// menu is cast with as, so a non-string or an unknown name matches no case. The previous
		// target then stays, yet moving is still set below.
		switch(menu as string){
			
			case "main_menu":
				UI_AudioController.instance.PrimaryButtonSFX();
				UI_AudioController.instance.MotionSFX();
				
				smooth = 2;	
				high_scores_loaded = 0;
				target_position = main_menu_position;
				target_rotation = main_menu_rotation;
				next_menu = "main_menu";
				mouse_orbit = true;
				// Only this case turns tracking back on right away; submenu moves leave it off.
				tracking_touch = 1;
				break;
				
			case "new_game_menu":
				UI_AudioController.instance.SecondaryButtonSFX();
				UI_AudioController.instance.MotionSFX();
				smooth = 3.5f;
				high_scores_loaded = 0;
				target_position = new_game_position;
				target_rotation = new_game_rotation;
				next_menu = "new_game_menu";
				mouse_orbit = false;
				break;
				
			case "hgonline_menu":
				UI_AudioController.instance.SecondaryButtonSFX();
				UI_AudioController.instance.MotionSFX();
				smooth = 3.5f;
				high_scores_loaded = 0;
				target_position = hgonline_position;
				target_rotation = hgonline_rotation;
				next_menu = "hgonline_menu";
				mouse_orbit = false;
				break;
				
			case "profile_menu":
				UI_AudioController.instance.SecondaryButtonSFX();
				UI_AudioController.instance.MotionSFX();
				smooth = 3.5f;
				high_scores_loaded = 0;
				target_position = profile_position;
				target_rotation = profile_rotation;
				next_menu = "profile_menu";
				mouse_orbit = false;
				break;
				
			case "credits_menu":
				UI_AudioController.instance.SecondaryButtonSFX();
				UI_AudioController.instance.MotionSFX();
				smooth = 3.5f;
				high_scores_loaded = 0;
				// Credits also resets its screen index here, and Update sets it to 1 again when it
				// switches the HUD state.
				UI_Menus.credits_screen = 1;
				target_position = credits_position;
				target_rotation = credits_rotation;
				next_menu = "credits_menu";
				mouse_orbit = false;
				break;
		}
		
		moving = 1;
	}
}
