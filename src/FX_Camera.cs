/*
 * Drives the camera between fixed named poses and layers shake and bump offsets on top.
 * Move_Camera picks a target pose and an easing speed, sometimes snapping the camera to a start
 * pose first, and Update eases toward that target each frame. Reaching some poses starts the next
 * step: level_start leads to level_scan, level_scan and restart lead to game, next_level calls
 * GameEngine.NextLevel and then goes to level_scan, and reaching game calls GameEngine.StartLevel.
 * The location strings and call guards are public statics.
 */
using UnityEngine;

[System.Serializable]
public class FX_Camera : MonoBehaviour {

	public static FX_Camera display;

	/// <summary>
	/// current_location is set on arrival, and next_location names the pose being moved to.
	/// Move_Camera clears both before choosing a new target.
	/// </summary>
	public static string current_location = string.Empty;
	public static string next_location = string.Empty;
	private int moving = 0;
	private int shaking = 0;
	private Vector3 shake_start_position;
	private float shake_dist;
	private int shake_hits;
	private int hit_counter = 0;
	private float shake_interval;
	private int counter = 0;
	private int bump_counter = 0;
	private Vector3 bump_start_position;
	private int bumped = 0;
	private float bump_dist;
	private float dist = 0.0f;
	private float smooth = 2.0f;
	private float default_smooth = 2.0f;
	private Vector3 objectives_position = new Vector3(0, 50, 40);
	private Quaternion objectives_rotation = Quaternion.Euler(-110, 0, 0);
	private Vector3 level_start_position = new Vector3(0, 75, -95);
	private Quaternion level_start_rotation = Quaternion.Euler(0, 0, 0);
	private Vector3 level_scan_position = new Vector3(0, -75, -95);
	private Quaternion level_scan_rotation = Quaternion.Euler(0, 0, 0);
	private Vector3 restart_position = new Vector3(0, -75, -95);
	private Quaternion restart_rotation = Quaternion.Euler(0, 0, 0);
	private Vector3 game_position = new Vector3(0, -75, -35);
	private Quaternion game_rotation = Quaternion.Euler(0, 0, 0);
	private Vector3 next_level_position = new Vector3(0, 0, 10);
	private Quaternion next_level_rotation = Quaternion.Euler(0, 0, 0);
	/// <summary>
	/// Guards that make StartLevel and NextLevel run once per trip. The level_scan move resets
	/// next_level_called, and the level_start, restart and next_level arrivals reset
	/// start_game_called.
	/// </summary>
	public static int start_game_called = 0;
	public static int next_level_called = 0;
	[HideInInspector]
	public Transform cameraTransform;
	private Vector3 target_position;
	private Quaternion target_rotation;
	private bool mouse_orbit = false;

	public virtual void Start () {
	
	}

	public virtual void Awake () {
		cameraTransform = transform;
		if (!display) {
			display = (FX_Camera) FindObjectOfType (typeof(FX_Camera));
		}
		print("init" + name);
	}

	public virtual void OnApplicationQuit () {
		display = null;
	}

	public virtual void Update () {
		if (moving != 0) {
			// Each frame, Lerp and Slerp cover deltaTime × smooth of the remaining gap, so the
			// approach slows as it nears the target. With smooth 5 at 60 fps, that is about 8% of
			// the gap per frame.
			cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, target_rotation, Time.deltaTime * smooth);
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, target_position, Time.deltaTime * smooth);
			dist = Vector3.Distance(target_position, cameraTransform.position);
			// Coming within 0.025 units counts as arrival for any target. The named-pose checks
			// below react earlier, at 5 units.
			if (!(dist > 0.025f)) {
				moving = 0;
				if (mouse_orbit) {
					UI_MouseOrbit.lock_to_target = 1;
				}
				current_location = next_location;
			}
			if ((next_location == "objectives") && !(dist > 5)) {
				moving = 0;
			}
			if ((next_location == "level_start") && !(dist > 5)) {
				if (UI_Load_New_Game.instance) {
					UI_Load_New_Game.instance.KillLoader();
				}
				current_location = next_location;
				moving = 0;
				start_game_called = 0;
				// The call changes next_location and resets dist to 100, so the later checks in
				// this same frame do not fire on the old distance.
				Move_Camera ("level_scan");
			}
			if ((next_location == "restart") && !(dist > 5)) {
				current_location = next_location;
				moving = 0;
				start_game_called = 0;
				Move_Camera ("game");
			}
			if ((next_location == "level_scan") && !(dist > 5)) {
				current_location = next_location;
				moving = 0;
				Move_Camera ("game");
			}
			if ((next_location == "next_level") && !(dist > 5)) {
				Debug.Log("Camera : next_level");
				moving = 0;
				current_location = next_location;
				if (next_level_called == 0) {
					next_level_called = 1;
					GameEngine.instance.NextLevel();
				}
				start_game_called = 0;
				Move_Camera("level_scan");
			}
			if ((next_location == "game") && !(dist > 5) && start_game_called == 0) {
				current_location = next_location;
				moving = 0;
				start_game_called = 1;
				if (UI_HUD.menu) {
					UI_HUD.menu.RemoveUI();
				}
				Debug.Log ("StartLevel() Called");
				GameEngine.instance.StartLevel();
			}
		}
		if (shaking != 0) {
			// After the first, each shake hit is a five-frame cycle: counter 1 offsets the camera,
			// counter 2 returns it, counters 3 and 4 hold, and the next frame counts the hit.
			// Because the test uses <=, hits + 1 cycles run. shake_dist shrinks by 0.75 every
			// frame, so later hits push less, and the Z offset is always four times the sideways
			// one.
			if (hit_counter <= shake_hits) {
				if (counter <= 4) {
					if (counter == 1) {
						// The integer overload of Random.Range excludes the top value, so results
						// run from 1 to 99, giving X a 50-in-99 chance and Y the rest.
						if (Random.Range(1, 100) <= 50) {
							var position = cameraTransform.localPosition;
							position.x += shake_dist;
							position.z += shake_dist * 4;
							cameraTransform.localPosition = position;
						}
						else {
							var position = cameraTransform.localPosition;
							position.y += shake_dist;
							position.z += shake_dist * 4;
							cameraTransform.localPosition = position;
						}
					}
					if (counter == 2) {
						cameraTransform.localPosition = shake_start_position;
					}
				}
				else {
					counter = 0;
					hit_counter += 1;
					cameraTransform.localPosition = shake_start_position;
				}
				shake_dist *= 0.75f;
				counter += 1;
			}
			else {
				hit_counter = 0;
				shaking = 0;
			}
		}
		if (bumped != 0) {
			// bump_counter runs from 0 to 4 over four frames. The offset is applied on the second
			// frame, and the camera returns to bump_start_position on the fourth.
			if (bump_counter == 1) {
				if (Random.Range(1, 100) <= 50) {
					var position = cameraTransform.localPosition;
					position.x += bump_dist;
					position.z += bump_dist;
					cameraTransform.localPosition = position;
				}
				else {
					var position = cameraTransform.localPosition;
					position.y += bump_dist;
					position.z += bump_dist;
					cameraTransform.localPosition = position;
				}
			}
			bump_counter += 1;
			if (bump_counter >= 4) {
				bumped = 0;
				bump_counter = 0;
				cameraTransform.localPosition = bump_start_position;
			}
		}
	}

	public virtual void Move_Camera (object menu) {
		dist = 100;
		current_location = string.Empty;
		next_location = string.Empty;
		smooth = default_smooth;
		// A name with no case leaves next_location empty, so the camera eases back toward its last
		// target and only the 0.025 arrival check applies.
		switch (menu as string) {
			case "objectives":
				UI_HUD.HUD_state = string.Empty;
				next_location = "objectives";
				target_position = objectives_position;
				target_rotation = objectives_rotation;
				mouse_orbit = false;
				smooth = 0.325f;
				break;
			case "level_start":
				UI_HUD.HUD_state = string.Empty;
				next_location = "level_start";
				target_position = level_start_position;
				target_rotation = level_start_rotation;
				mouse_orbit = false;
				smooth = 3.5f;
				break;
			case "level_scan":
				// Snaps to the level_start pose before easing down to the scan pose, and starts
				// voice_over_1 and the scan sound.
				CameraPosition(new Vector3(0, 75, -95), Quaternion.Euler(0, 0, 0));
				GameEngine.instance.ShowUI("level_scan");
				next_location = "level_scan";
				target_position = level_scan_position;
				target_rotation = level_scan_rotation;
				mouse_orbit = false;
				smooth = 0.5f;
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_1"));
				AudioController.instance.LevelScanSFX();
				next_level_called = 0;
				break;
			case "restart":
				CameraPosition(new Vector3(0, -75, -95), Quaternion.Euler(0, 0, 0));
				next_location = "restart";
				target_position = restart_position;
				target_rotation = restart_rotation;
				mouse_orbit = false;
				smooth = 0.5f;
				break;
			case "next_level":
				next_level_called = 0;
				CameraPosition(new Vector3(0, 0, -65), Quaternion.Euler(0, 0, 0));
				UI_HUD.HUD_state = string.Empty;
				next_location = "next_level";
				target_position = next_level_position;
				target_rotation = next_level_rotation;
				mouse_orbit = false;
				smooth = 0.75f;
				break;
			case "game":
				CameraPosition(new Vector3(0, -75, -150), Quaternion.Euler(0, 0, 0));
				next_location = "game";
				target_position = game_position;
				target_rotation = game_rotation;
				mouse_orbit = false;
				smooth = 5.0f;
				AudioController.instance.ServoSFX();
				break;
		}
		moving = 1;
	}

	public virtual void CameraPosition (Vector3 new_position, Quaternion new_rotation) {
		cameraTransform.position = new_position;
		cameraTransform.rotation = new_rotation;
	}

	public virtual void CameraShake (int power, int hits) {
		// Both shake and bump return the camera to (0, 0, camera_depth) in local space, not to
		// wherever it was when called.
		shake_start_position = new Vector3(0, 0, GameEngine.camera_depth);
		shaking = 1;
		shake_hits = hits;
		shake_dist = power;
	}

	public virtual void CameraBump (int power) {
		bump_start_position = new Vector3(0, 0, GameEngine.camera_depth);
		bumped = 1;
		bump_dist = power;
	}

}
