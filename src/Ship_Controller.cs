/*
 * Drives the player's ship: it reads one of two desktop input schemes, turns that input into
 * rigidbody force and torque each physics step, spawns bullets according to the bonus level, and
 * tracks shield hit points. Awake picks the input scheme from GameEngine.controller_type and
 * derives hit points from player skill. Start then caches components, applies per-scheme speeds
 * and schedules the spawn, and FixedUpdate activates the ship once that time passes. Update
 * refreshes input and shield visuals, while FixedUpdate also runs the delayed wall teleport and
 * the camping timer. Many fields are static, so other scripts can read them through the class
 * name.
 */
using UnityEngine;

[System.Serializable]

public class Ship_Controller : MonoBehaviour {

	/// <summary>
	/// A static initializer runs once, before the class is first used, so this holds whatever
	/// GameEngine.instance was at that moment and is not refreshed later.
	/// </summary>
	static public GameEngine global = GameEngine.instance;

	/// <summary>
	/// Set in Awake only when still empty, and cleared in OnApplicationQuit so that a later Awake
	/// searches again.
	/// </summary>
	public static Ship_Controller instance;

	/// <summary>
	/// Base hit points before the skill penalty applied in Awake.
	/// </summary>
	private float start_hit_points = 5;
	
	/// <summary>
	/// The shield formula treats 1 hit point as 0% and total_hit_points as 100%, so the last point
	/// is not shown as shield.
	/// </summary>
	static public float hit_points = 5;
	static public float total_hit_points = 5;
	private int controller_type;
	static public float shield_percent = 100;
	static public float shield_start_percent = 100;
	private DPad_Controller_Final _controller1 = DPad_Controller_Final.output;
	private Dual_Stick_Controller_Final _controller2 = Dual_Stick_Controller_Final.output;
	private Analog_Controller_Final _controller3 = Analog_Controller_Final.output;
	public GameObject _parentObject;
	static public GameObject _parent;
	[HideInInspector]
	public Transform shipTransform;
	[HideInInspector]
	public Transform cameraTransform;
	[HideInInspector]
	public Transform swarmTransform;
	[HideInInspector]
	public float ship_velocity;
	private Rigidbody shipRB;
	static public float player_ship_x;
	static public float player_ship_y;
	/// <summary>
	/// Both speed limits are overwritten by GetPlayerSettings in Start, so these initial values
	/// only hold until then.
	/// </summary>
	static public float ship_speed = 50.0f;
	static public float max_speed = 150.0f;
	private float hover_depth;
	private float camp_start_time;
	static public float camp_time;
	static public int camping;
	private float spawn_time;
	/// <summary>
	/// Seconds from Start until the ship activates; Start doubles it at skill 1.
	/// </summary>
	private float spawn_interval = 1;
	static public float min_rotation_speed = 360.0f;
	static public float max_rotation_speed = 720.0f;
	static public float rotation_speed;
	private float default_drag = 0.8f;
	private float default_angular_drag = 8.0f;
	private float airbrake_drag = 10.0f;
	private float dual_stick_drag = 3.0f;
	private float rotation_drag;
	private float ship_force;
	private float ship_force_x;
	private float ship_force_y;
	private float ship_torque;
	private float thrust;
	private float thrust_x;
	private float thrust_y;
	private float inertia;
	private float bulletSpeed = 30.0f;
	static public float enter_velocity;
	static public float exit_velocity;
	static public float shipRotation;
	private int bullet_count = 0;
	/// <summary>
	/// Seconds between shots, so holding fire gives 10 shots per second whatever the frame rate.
	/// </summary>
	private float rate_of_fire = 0.1f;
	private float nextFireTime = 0;
	private Quaternion bullet_rotation;
	private Vector3 bullet_position;
	private int num_bullets = 1;
	private GameObject ship_FX;
	private GameObject newBullet;
	private GameObject newBullet2;
	private GameObject newBullet3;
	private GameObject newBullet4;
	/// <summary>
	/// 0 while the ship is cloaked and inert, 1 once Activate runs; the shield and collision
	/// handlers do nothing while it is 0.
	/// </summary>
	static public int ship_active;
	/// <summary>
	/// Set to 1 by the first qualifying collision; after that, enemy bullets no longer count as
	/// hits in OnCollisionEnter.
	/// </summary>
	private int exploding;
	private int ship_spawned;
	/// <summary>
	/// 1 from a wall trigger until FixedUpdate completes the teleport, which also blocks a second
	/// wall trigger in the meantime.
	/// </summary>
	private int teleport;
	private float teleport_timeout;
	private float teleport_x;
	private float teleport_y;
	private GameObject bullet;
	public GameObject bullet_1;
	public GameObject bullet_2;
	public GameObject bullet_3;
	public GameObject bullet_4;
	public GameObject explosion;
	public GameObject death_icons;
	public GameObject impact_wall; //Wall impact FX
	public GameObject impact_arena; //Arena impact FX

	// Player Input
	private float input_accel;
	private float input_accel_x;
	private float input_accel_y;
	private float input_rotation;
	private float input_rotation_angle;
	private int input_fire;
	private float input_fire_angle;
	private Quaternion target_rotation;
	private float target_rotation_dist;
	private float look_rotation_angle;
			
	// Ship Model
	private GameObject shipModel;
	private Transform shipModelTransform;
	public Texture2D Ship_Texture;
	public Texture2D Cloaked_Texture;
	private GameObject newExplosion;
	private GameObject newDeathIcon;
	private GameObject newImpactArena;
	private GameObject newImpactWall;
	private float death_x;
	private float death_y;
	
	// Ship Shield
	public GameObject Ship_Shield;
	public Texture2D Shield_Texture_Standard;
	public Texture2D Shield_Texture_Damage;
	public Texture2D Shield_Texture_Recharge;
	static public float show_shield_damage;
	static public float show_shield_recharge;
	private float shield_damage_timeout;

	// Muzzle Flash
	public GameObject Muzzle_Flash;
	private float muzzle_flash_delay;

	// Thrust Audio
	public AudioClip thrust_sfx;
	private int thrust_sfx_playing;
	
	// Rewind Buffer		
	static public Vector3[] vector_array;
	static public Vector3 rewind_vector;
	
	// Gestures		
	private int blinking = 0;
	private int recording = 0;
	private int recording_enabled = 0;
	private int update_counter = 0;
	private Vector3 bullet_offset;

	// Ship Collisions
	private string collider_tag = string.Empty;

	// Teleport Screen
	public Texture2D Blink_Texture;

	// Achievements
	private int achievement_1;
	private int achievement_5;
	private int achievement_9;
	private int achievement_14;
	private int achievement_15;
	private int achievement_21;
	private int achievements_enabled;

	public void Awake () {
		if(!instance)
			instance = FindObjectOfType(typeof(Ship_Controller)) as Ship_Controller;

		// Type 2 reads the dual-stick controller; type 1 and every other value read the arcade
		// controller, with 3 stored for the latter. Update refreshes these inputs every frame
		// anyway.
		if(GameEngine.controller_type == 1) {
  			controller_type = 1;
			input_accel = Desktop_Controller_Arcade.output_accel;
			input_rotation = Desktop_Controller_Arcade.output_rotation_angle;
 			input_fire = Desktop_Controller_Arcade.fire;
		} else if(GameEngine.controller_type == 2) {
  			controller_type = 2;
			input_accel_x = Desktop_Controller_DS.output_accel_x;
			input_accel_y = Desktop_Controller_DS.output_accel_y;
			input_rotation_angle = Desktop_Controller_DS.output_rotation_angle;
 			input_fire = Desktop_Controller_DS.fire;
		} else {
  			controller_type = 3;
			input_accel = Desktop_Controller_Arcade.output_accel;
			input_rotation = Desktop_Controller_Arcade.output_rotation_angle;
 			input_fire = Desktop_Controller_Arcade.fire;
		}

		_parent = _parentObject;
		// Each skill level above 1 costs one hit point: skill 1 gives 5, skill 3 gives 3. At skill
		// 5 the total is 1, which makes the divisor below zero and the float result NaN.
		total_hit_points = start_hit_points - (GameEngine.player_skill -1);
		hit_points = total_hit_points;
		Debug.Log("PLAYER HIT POINTS " + hit_points);
		// With total 5 and full hit points this is (4/4)*100 = 100.
		shield_percent = ((hit_points - 1)/(total_hit_points - 1))*100;
	}
	
	public void OnApplicationQuit () {
		instance = null;
	}
	
	// Initialization
	public void Start () {
		Debug.Log ("Hello you sexy MF");
		shipTransform = transform;
		shipRB = rigidbody;
		shipModel = GameObject.Find("Player_Ship_Model");
		shipModelTransform = shipModel.transform;
		camp_time = camping = 0;

		// At skill 1 the ship appears 2 seconds after Start; at any other skill, after 1 second.
		if(GameEngine.player_skill == 1)
			spawn_time = Time.time + (spawn_interval*2);
		else
			spawn_time = Time.time + spawn_interval;

		shipModel.renderer.material.mainTexture = Cloaked_Texture;
		Ship_Shield.renderer.enabled = true;
		Muzzle_Flash.renderer.enabled = false;
		input_rotation_angle = 0;
		show_shield_damage = 0;
		GetPlayerSettings();
		// Each cached flag is compared with 0 before awarding, so an achievement is unlocked at
		// most once per ship; without a profile every award branch is skipped.
		if(Player_Profile.instance) {
			achievement_1 = Player_Profile.instance.CheckAchievement(1);
			achievement_5  = Player_Profile.instance.CheckAchievement(5);
			achievement_9  = Player_Profile.instance.CheckAchievement(9);
			achievement_14  = Player_Profile.instance.CheckAchievement(14);
			achievement_15  = Player_Profile.instance.CheckAchievement(15);
			achievement_21  = Player_Profile.instance.CheckAchievement(21);
			achievements_enabled = 1;
		} else
			achievements_enabled = 0;

		GameEngine.player_bullettime_enabled = 0;
		ship_active = 0;
		ship_spawned = 0;
	}
	
	/// <summary>
	/// Called from FixedUpdate at spawn time: swaps the cloaked texture for the normal one, hides
	/// the shield and clears any pending shield effect.
	/// </summary>
	public void Activate () {
		ship_active = 1;
		show_shield_damage = 0;
		show_shield_recharge = 0;
		shipModel.renderer.material.mainTexture = Ship_Texture;
		Ship_Shield.renderer.material.mainTexture = Shield_Texture_Standard;
		Ship_Shield.renderer.enabled = false;
	}
	
	/// <summary>
	/// Puts the ship back in the cloaked, shielded look and sets ship_active to 0, which turns off
	/// damage handling.
	/// </summary>
	public void Deactivate () {
		ship_active = 0;
		show_shield_damage = 0;
		show_shield_recharge = 0;
		shipModel.renderer.material.mainTexture = Cloaked_Texture;
		Ship_Shield.renderer.material.mainTexture = Shield_Texture_Standard;
		Ship_Shield.renderer.enabled = true;
	}
	
	// Register shield collisions and update player shield status
	public void Shield_Hit () {
		if (ship_active == 1) {
			shield_start_percent = Mathf.Round(((hit_points - 1)/(total_hit_points - 1))*100);
			hit_points--;
			GameEngine.bullet_time_remaining = hit_points - 1;
			shield_percent = Mathf.Round(((hit_points - 1)/(total_hit_points - 1))*100);
			GameEngine.instance.HitPlayerShip();
			AudioController.instance.PlayerShieldSFX();
			newExplosion = Instantiate(explosion, shipTransform.position, Quaternion.identity) as GameObject;
			AudioController.instance.BeamScanSFX();
			Debug.Log("//////////////////// HIT POINTS // " + hit_points);
			show_shield_recharge = 0;
			show_shield_damage = 1;
			shield_damage_timeout = Time.time + 1.0f;
		}
	}
	// Drop Shield to 50% after buying a power up
	public void BurnShield () {
		if (ship_active == 1) {
			shield_start_percent = Mathf.Round(((hit_points - 1)/(total_hit_points - 1))*100);
			shield_percent = shield_start_percent;
			show_shield_damage = 1;
			shield_damage_timeout = Time.time + 1.0f;
		}
	}
	
	/// <summary>
	/// Adds half a point unless that would pass the total. With total 5, 4 goes to 4.5 (shield
	/// round(87.5) = 88), 4.5 goes to 5, and 5 stays 5. Since hits remove whole points, hit points
	/// stay multiples of 0.5 and the cap lands exactly on the total.
	/// </summary>
	public void Shield_Recharge () {
		if (ship_active == 1) {
			shield_start_percent = Mathf.Round(((hit_points - 1)/(total_hit_points - 1))*100);
			if (hit_points > total_hit_points - 0.5f) {
			} else {
				hit_points += 0.5f;
			}
			shield_percent = Mathf.Round(((hit_points - 1)/(total_hit_points - 1))*100);
			GameEngine.bullet_time_remaining = hit_points-1;
			AudioController.instance.PlayerShieldSFX();
			show_shield_recharge = 1;
			shield_damage_timeout = Time.time + 1.0f;
		}
	}
	
	public void GetPlayerSettings() {
		// 0.04 s gives 25 physics steps per second; all per-step thrust, decay and slerp numbers
		// below assume this rate.
		Time.fixedDeltaTime = 0.04f;
		// Arcade (1): max speed 37.5, turning 160. Dual-stick (2): max speed 37.5, turning 50. Any
		// other type: max speed 70, turning 240. Min and max turning are equal in every branch.
		if (controller_type == 1 ) {
			ship_speed = 25.0f;
			max_speed = ship_speed * 1.5f; //37.5
			rotation_speed = 80.0f;
			min_rotation_speed = rotation_speed * 2;
			max_rotation_speed = rotation_speed * 2;
	
		} else if (controller_type == 2 ) {
			ship_speed = 25.0f;
			max_speed = ship_speed * 1.5f; //37.5
			rotation_speed = 80.0f;
			min_rotation_speed = 50.0f;
			max_rotation_speed = 50.0f;

		} else {
			ship_speed = 35.0f;
			max_speed = ship_speed * 2.0f;
			rotation_speed = 120.0f;
			min_rotation_speed = rotation_speed * 2;
			max_rotation_speed = rotation_speed * 2;
		}
	}
		
	// Get local player's input values
	public void Update () {
		// Catch-up firing. If nextFireTime has fallen more than one interval behind, it is reset
		// to the start of this frame. With a 0.25 s frame ending at 1.2, shots go at 0.95, 1.05
		// and 1.15, which is three shots. FixedUpdate runs the same loop on the same nextFireTime,
		// so whichever runs first advances it for the other.
		if(input_fire > 0) {
			if (Time.time - rate_of_fire > nextFireTime ) {
				nextFireTime = Time.time - Time.deltaTime;
			}
			while( nextFireTime < Time.time ) {
				Fire();
				nextFireTime += rate_of_fire;
			}
		}
		// Fire sets the delay to about two frames ahead, so the flash shows only briefly after
		// each shot.
		if(Time.time > muzzle_flash_delay)
			Muzzle_Flash.renderer.enabled = false;
		
		// Show shield hit effect
		if(show_shield_damage == 1) {
			Ship_Shield.renderer.material.mainTexture = Shield_Texture_Damage;
			Ship_Shield.renderer.enabled = true;
			if(Time.time >= shield_damage_timeout) {
				show_shield_damage = 0;
				Ship_Shield.renderer.material.mainTexture = Shield_Texture_Standard;
				Ship_Shield.renderer.enabled = false;
			}
		}

		// Show shield enchantment effect
		if(show_shield_recharge == 1) {
			// A full shield shows the standard texture instead of the recharge one.
			if(shield_percent == 100)
				Ship_Shield.renderer.material.mainTexture = Shield_Texture_Standard;
			else
				Ship_Shield.renderer.material.mainTexture = Shield_Texture_Recharge;

			Ship_Shield.renderer.enabled = true;

			if(Time.time >= shield_damage_timeout) {
				show_shield_recharge = 0;
				Ship_Shield.renderer.material.mainTexture = Shield_Texture_Standard;
				Ship_Shield.renderer.enabled = false;
			}
		}			

		// Input is read after firing, so this frame's firing uses the fire flag read in the
		// previous frame.
		if(controller_type == 1 || controller_type == 3 ) {
				input_accel = Desktop_Controller_Arcade.output_accel;
				input_rotation = Desktop_Controller_Arcade.output_rotation;
				input_fire = Desktop_Controller_Arcade.fire;
 			} else { 
				input_accel_x = Desktop_Controller_DS.output_accel_x;
				input_accel_y = Desktop_Controller_DS.output_accel_y;
				input_rotation_angle = Desktop_Controller_DS.output_rotation_angle;
 				input_fire = Desktop_Controller_DS.fire;
			}
	}
	
	public void FixedUpdate() {
		// ship_spawned keeps this from running again, so a later Deactivate is not undone here.
		if(ship_active == 0 && Time.time >= spawn_time && ship_spawned == 0) {
			ship_spawned = 1;
			GameEngine.player_bullettime_enabled = 1;
			Activate();
		}

		// Slow down game and audio during a blink
		if(teleport == 1 && Time.time <= teleport_timeout) {
			GameEngine.game_speed *= 0.8f;
			audio.pitch *= 0.8f;
		}

		if(teleport == 1 && Time.time >= teleport_timeout) {
			Teleport();
			teleport = 0;
			GameEngine.game_speed = 1.0f;
			audio.pitch = 1;
			teleport_timeout = 0;
		}

		// Ship Velocity
		ship_velocity = Mathf.Abs(shipRB.velocity.x)+Mathf.Abs(shipRB.velocity.y);		

		// Camping Timer
		if(camping == 0 && ship_velocity <= 1.0f) {
			camping = 1;
			camp_start_time = Time.time;
		}
		
		if(camping == 1 && ship_velocity <= 1.0f) {
			camp_time = Time.time - camp_start_time;
		} else {
			camping = 0;
			camp_time = 0;
		}
		
		// DPad + Analog Controllers
		if(controller_type == 1 || controller_type == 3 ) {
			// Thrust builds up across steps: with input 1 and speed 25 it goes 25, then 37.5,
			// where the clamp stops it. The clamp allows half of max speed in reverse (-18.75 for
			// arcade), and with no input thrust decays by 10% per step.
			if(input_accel != 0)
				thrust += input_accel * ship_speed;
			else
				thrust += input_accel * ship_speed * 0.1f;
						
			thrust = Mathf.Clamp(thrust, max_speed * -1 * 0.5f, max_speed);

			if(input_accel == 0)
				thrust *= 0.9f;
	
			float turn_input = input_rotation * -1;
			// Min and max turning are equal in every settings branch, so the clamp always yields
			// min_rotation_speed and the added velocity has no effect. For arcade, full input
			// gives 160 torque before scaling.
			rotation_speed = min_rotation_speed + ship_velocity;
			inertia = turn_input * Mathf.Clamp(rotation_speed, min_rotation_speed, max_rotation_speed);
			if(input_rotation == 0)
				inertia *= 0.9f;
		
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so a thrust of 37.5
			// becomes a force of 1.5.
			ship_force = thrust * Time.deltaTime;
			ship_torque = inertia * Time.deltaTime; //Set maximum turn speed
			shipRB.AddRelativeForce(0, ship_force, 0);
			shipRB.AddRelativeTorque(0, 0, ship_torque);
		} else {
			// When not firing, the ship turns toward its movement direction: Atan2(-x, y) gives 0
			// degrees for straight up and 90 for pure left. Each step slerps 5*0.04 = 20% of the
			// way there. When firing, the ship snaps to the negated aim angle instead.
			if(input_fire == 0) {
				if(Mathf.Abs(input_accel_x) > 0 || Mathf.Abs(input_accel_y) > 0) {
					float rotation_float = Mathf.Atan2(input_accel_x*-1, input_accel_y)*Mathf.Rad2Deg;
					target_rotation = Quaternion.Euler(0, 0, rotation_float);
					shipTransform.rotation = Quaternion.Slerp(shipTransform.rotation, target_rotation, 5.0f * Time.deltaTime);
				}
			} else {
				target_rotation = Quaternion.Euler(0, 0, input_rotation_angle*-1);
				shipTransform.rotation = target_rotation;
			}

			// Each axis accumulates separately, is clamped to [-0.75*max, max] ([-28.125, 37.5]
			// for max 37.5), and decays by 40% per step when released. The force is applied in
			// world space rather than relative to the ship.
			if(input_accel_x != 0)
				thrust_x += input_accel_x * ship_speed;
			else
				thrust_x += input_accel_x * ship_speed * 0.1f;
							
			thrust_x = Mathf.Clamp(thrust_x, max_speed * -1 * 0.75f, max_speed);

			if(input_accel_y != 0)
				thrust_y += input_accel_y * ship_speed;
			else
				thrust_y += input_accel_y * ship_speed * 0.1f;
							
			thrust_y = Mathf.Clamp(thrust_y, max_speed * -1 * 0.75f, max_speed);

			if(input_accel_x == 0)
				thrust_x *= 0.6f;
			if(input_accel_y == 0)
				thrust_y *= 0.6f;

			shipRB.AddForce(thrust_x * Time.deltaTime, 0, 0);
			shipRB.AddForce(0, thrust_y * Time.deltaTime, 0);

		}
			
		// Set fire rate so bullets are launched at a consistent rate even if framerate drops
		if(input_fire == 1) {
			if (Time.time - rate_of_fire > nextFireTime )
				nextFireTime = Time.time - Time.deltaTime;
			while( nextFireTime < Time.time ) {
				Fire();
				nextFireTime += rate_of_fire;
			}
		}

		// Lock ship depth
		if(ship_active == 1) {
			Vector3 tempPosition = shipTransform.position;
			tempPosition.z = hover_depth;
			shipTransform.position = tempPosition;
		} else {
			Vector3 tempPosition = shipTransform.position; 
			tempPosition.z = 2.5f;
			shipTransform.position = tempPosition;
		}

		//Reset X & Y Rotation
		Quaternion tempRotation = shipTransform.rotation;
		tempRotation.x = 0;
		shipTransform.rotation = tempRotation;
		tempRotation = shipTransform.rotation;
		tempRotation.y = 0;
		shipTransform.rotation = tempRotation;
		
		// Thrust Effects
		if(input_accel == 0 && Ship_FX.thrust_state != 0)
			Ship_FX.instance.Thrust(0);
		// An input of exactly 0.75 passes both this test and the next, and the state-2 call comes
		// last.
		if(input_accel > 0 && input_accel <= 0.75 && Ship_FX.thrust_state != 1)
			Ship_FX.instance.Thrust(1);
		if(input_accel >= 0.75f && Ship_FX.thrust_state != 2)
			Ship_FX.instance.Thrust(2);
		if(input_accel < 0 && Ship_FX.thrust_state != 3)
			Ship_FX.instance.Thrust(3);

		
	}
	
	// Fire weapon
	public void Fire () {
		// bonus 1 to 3 give a single shot of bullet_1, bullet_2 or bullet_3 from 2 units ahead.
		// Bonus 4 to 6 give the same pair 1 unit to each side, and 7 to 8 give a triple with a
		// stronger center bullet.
		int spread = 0;
		float spread1 = 10.0f;
		float spread2 = 15.0f;
		Muzzle_Flash.renderer.enabled = true;
		muzzle_flash_delay = Time.time + (Time.deltaTime*2);
		AudioController.instance.FireSFX();
		Vector3 bullet_0 = shipTransform.position + (shipTransform.forward * 2.0f);
		Vector3 bullet_L = shipTransform.position + (shipTransform.right * 1.0f * -1) + (shipTransform.forward * 1.0f);
		Vector3 bullet_R = shipTransform.position + (shipTransform.right * 1.0f) + (shipTransform.forward * 1.0f);
		bullet_rotation = shipTransform.rotation;
		switch((int)(GameEngine.bonus - 1))
		{
			case 0://Standard Shot 1
				newBullet = Instantiate(bullet_1, bullet_0, bullet_rotation) as GameObject;
				spread = 0;
				num_bullets = 1;
				break;
			case 1://Standard Shot 2
				newBullet = Instantiate(bullet_2, bullet_0, bullet_rotation) as GameObject;
				spread = 0;
				num_bullets = 1;
				break;
			case 2://Standard Shot 3
				newBullet = Instantiate(bullet_3, bullet_0, bullet_rotation) as GameObject;
				spread = 0;
				num_bullets = 1;
				break;
			case 3://Double Shot 1
				newBullet = Instantiate(bullet_1, bullet_L, bullet_rotation) as GameObject;
				newBullet2 = Instantiate(bullet_1, bullet_R, bullet_rotation) as GameObject;
				num_bullets = 2;
				spread = 0;
				break;
			case 4://Double Shot 2
				newBullet = Instantiate(bullet_2, bullet_L, bullet_rotation) as GameObject;
				newBullet2 = Instantiate(bullet_2, bullet_R, bullet_rotation) as GameObject;
				num_bullets = 2;
				spread = 0;
				break;
			case 5://Double Shot 3
				newBullet = Instantiate(bullet_3, bullet_L, bullet_rotation) as GameObject;
				newBullet2 = Instantiate(bullet_3, bullet_R, bullet_rotation) as GameObject;
				num_bullets = 2;
				spread = 0;
				break;
			case 6://Triple Shot 1
				newBullet = Instantiate(bullet_1, bullet_L, bullet_rotation) as GameObject;
				newBullet2 = Instantiate(bullet_2, bullet_0, bullet_rotation) as GameObject;
				newBullet3 = Instantiate(bullet_1, bullet_R, bullet_rotation) as GameObject;
				// Triple shots turn the side bullets outward by this many degrees, turning the
				// left one by +spread and the right one by -spread.
				spread = (int)spread1;
				num_bullets = 3;
				break;
			case 7://Triple Shot 2
				newBullet = Instantiate(bullet_2, bullet_L, bullet_rotation) as GameObject;
				newBullet2 = Instantiate(bullet_3, bullet_0, bullet_rotation) as GameObject;
				newBullet3 = Instantiate(bullet_2, bullet_R, bullet_rotation) as GameObject;
				spread = (int)spread2;
				num_bullets = 3;
				break;
		}
		// Each bullet takes the ship's y velocity and the hover depth, then gets a forward push of
		// bulletSpeed along its own y axis. It also ignores the ship's collider so it cannot hit
		// the ship it came from.
		Vector3 tempVelocity;
		Vector3 tempPosition;
		if (num_bullets == 1) {
			tempVelocity = newBullet.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet.transform.position;
			tempPosition.z = hover_depth;
			newBullet.transform.position = tempPosition;
			newBullet.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet.collider, collider);
		} else if(num_bullets == 2) {
			tempVelocity = newBullet.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet.transform.position;
			tempPosition.z = hover_depth;
			newBullet.transform.position = tempPosition;
			newBullet.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet.collider, collider);
			tempVelocity = newBullet2.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet2.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet2.transform.position;
			tempPosition.z = hover_depth;
			newBullet2.transform.position = tempPosition;
			newBullet2.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet2.collider, collider);
		} else if(num_bullets == 3) {
			// The turn must happen before AddRelativeForce, since the force follows the bullet's
			// rotated axis.
			newBullet.transform.Rotate(0,0,spread); //Set direction
			tempVelocity = newBullet.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet.transform.position;
			tempPosition.z = hover_depth;
			newBullet.transform.position = tempPosition;
			newBullet.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet.collider, collider);
			tempVelocity = newBullet2.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet2.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet2.transform.position;
			tempPosition.z = hover_depth;
			newBullet2.transform.position = tempPosition;
			newBullet2.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet2.collider, collider);
			newBullet3.transform.Rotate(0,0,-spread); //Set direction
			tempVelocity = newBullet3.rigidbody.velocity;
			tempVelocity.y = shipRB.velocity.y;
			newBullet3.rigidbody.velocity = tempVelocity;
			tempPosition = newBullet3.transform.position;
			tempPosition.z = hover_depth;
			newBullet3.transform.position = tempPosition;
			newBullet3.rigidbody.AddRelativeForce(new Vector3(0,bulletSpeed,0));
			Physics.IgnoreCollision(newBullet3.collider, collider);
		}

		GameEngine.stats_player_total_shots += 1;
	}
	
	// Teleport after timeout
	public void Teleport () {
		// Only x and y change, so the z depth lock still applies. The first teleport with
		// achievements enabled also unlocks achievement 1 and plays a voice line.
		if(GameEngine.data_shield_disabled == 0)
			Hypnotic.trance.LoadFloor(0);

		Vector3 tempPosition = shipTransform.position;
		tempPosition.x = teleport_x;
		shipTransform.position = tempPosition;
		tempPosition = shipTransform.position;
		tempPosition.y = teleport_y;
		shipTransform.position = tempPosition;
		
		// Award Tagged Achievement
		if(achievements_enabled == 1 && achievement_1 == 0) {
			achievement_1 = 1;
			Player_Profile.instance.UnlockAchievement(1);
			Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_10"));
		}
	}	
	
	// Arena Walls
	public void OnTriggerEnter (Collider collision) {
		// Mirrors the ship through the origin and pulls it inward by 3 + velocity/10 on each axis.
		// From (40, -20) at velocity 20 it goes to (-40, 20), then to (-35, 15). The move itself
		// happens in FixedUpdate after 0.06 s.
		if(collision.tag == "arena_wall" && teleport == 0) {
			AudioController.instance.TeleportSFX();
			GameEngine.instance.PlayerMsg("WALL.HAXXOR / SLOW_MOTION");
			if(GameEngine.data_shield_disabled == 0)
				Hypnotic.trance.SetFloorState(0);
			teleport = 1;
			teleport_x = shipTransform.position.x;
			teleport_y = shipTransform.position.y;
			teleport_x *= -1.0f;
			teleport_y *= -1.0f;
			if(teleport_x > 0)
				teleport_x -= 3.0f + ship_velocity/10;
			else
				teleport_x += 3.0f + ship_velocity/10;

			if(teleport_y > 0)
				teleport_y -= 3.0f + ship_velocity/10;
			else
				teleport_y += 3.0f + ship_velocity/10;

			teleport_timeout = Time.time + 0.06f;
		}

		// Stores the speed on entry; OnTriggerExit adds the speed on exit to judge a fly-by.
		if(collision.tag == "enemy" || collision.tag == "enemy_swarm" || collision.tag == "enemy_defense")
			enter_velocity = ship_velocity;
			
	}
	
	// Enemy Kills & Achievements
	public void OnTriggerExit (Collider proximity) {
		if(proximity.tag == "enemy" || proximity.tag == "enemy_swarm" || proximity.tag == "enemy_defense") {
			// Entry and exit speeds are summed. At 60 or more a combo is awarded; at 120 or more
			// both tiers run, since 120 also passes the 60 test.
			exit_velocity = enter_velocity + ship_velocity;
		
			if(exit_velocity >= 60) {
				GameEngine.instance.AwardCombo();
				// Award Flipper Achievement
				if(achievements_enabled == 1 && achievement_9 == 0) {
					achievement_9 = 1;
					Player_Profile.instance.UnlockAchievement(9);
					AudioController.instance.AchievementSFX();
				}
				// Award Scapegoat Achievement
				if(achievements_enabled == 1 && achievement_15 == 0 && proximity.tag == "enemy_defense") {
					achievement_15 = 1;
					Player_Profile.instance.UnlockAchievement(15);
					AudioController.instance.AchievementSFX();
				}
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_11"));
			}
			if(exit_velocity >= 120) {
				GameEngine.instance.PlayerMsg("L33T_SKILLZ");
				// Award Demolisher Achievement
				if(achievements_enabled == 1 && achievement_14 == 0) {
					achievement_14 = 1;
					Player_Profile.instance.UnlockAchievement(14);
					AudioController.instance.AchievementSFX();
				}
			}
		}
		
		// This branch does not recompute exit_velocity, so it reuses the value left by the last
		// enemy exit.
		if(proximity.tag == "enemy_bullet" ) {
			if(exit_velocity >= 60) {
				GameEngine.instance.PlayerMsg("PRECISION_HAX");
				GameEngine.instance.AwardCombo();
				// Award Double-Hitter Achievement
				if(achievements_enabled == 1 && achievement_21 == 0) {
					achievement_21 = 1;
					Player_Profile.instance.UnlockAchievement(21);
					AudioController.instance.AchievementSFX();
				}
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_13"));
			}
			if(exit_velocity >= 120)
				GameEngine.instance.PlayerMsg("L33T_SKILLZ");
		}
	}

	//Damage & Enemy Kills
	public void OnCollisionEnter (Collision collision) {
		// Cast to int, so the camera shake gets 2.
		float shake = 2.0f;

		if (ship_active == 1) { //Only react to hits while ship is active
			Debug.Log("///// HIT : " + collision.collider.name + " /////");
			ContactPoint contact = collision.contacts[0];

			// Enemy bullets count only while exploding is 0. Other enemy tags always count, and
			// any counted hit sets exploding to 1.
			if (collision.collider.tag == "enemy" || collision.collider.tag == "gravity_orb" || collision.collider.tag == "enemy_fighter"
				|| collision.collider.tag == "enemy_swarm" || collision.collider.tag == "enemy_defense" || (collision.collider.tag == "enemy_bullet" && exploding == 0)) {
				
				if(collision.collider.name == "Defense_Gate" && achievements_enabled == 1 && achievement_5 == 0) {
					// Award Gate Keeper Achievement
					achievement_5 = 1;
					Player_Profile.instance.UnlockAchievement(5);
					AudioController.instance.AchievementSFX();
				}

				// Plain enemies go back through Entity_Manager. Defense enemies are destroyed
				// outright and also cost one hit point.
				if(collision.collider.tag == "enemy")
					Entity_Manager.GetInstance().Despawn(collision.collider.gameObject);
 
				if(collision.collider.tag == "enemy_defense") {
					hit_points -= 1;
					Destroy(collision.collider.gameObject);
				}
				
				exploding = 1;
				show_shield_damage = 0;
				
				newExplosion = Instantiate(explosion, shipTransform.position, Quaternion.identity) as GameObject;

				AudioController.instance.PlayerExplosionSFX();
	
				// Only game mode 0 destroys the ship here. In other modes a hit plays just the
				// explosion effect and sound, and the ship stays.
				if (GameEngine.game_mode == 0) {
					death_x = shipTransform.position.x;
					death_y = shipTransform.position.y;
					// Level 1
					FX_Camera.display.CameraShake((int)shake, 10);
					GameEngine.player_ship_alive = 0;
					if(GameEngine.shield_activated == 1)
						GameEngine.instance.ExitBulletTime();
					// A gravity orb death is reported at (0, -75) rather than at the ship's
					// position.
					if(collision.collider.tag == "gravity_orb")
						GameEngine.instance.DestroyPlayerShip(0, -75);
					else
						GameEngine.instance.DestroyPlayerShip(death_x, death_y);
					newDeathIcon = Instantiate(death_icons, shipTransform.position, Quaternion.identity) as GameObject;
					Hypnotic.trance.SetFloorState(2);
					camp_time = 0;
					Destroy(shipModel);
					Destroy(gameObject);

					GameEngine.stats_player_total_deaths += 1;
				}
			}
		}
	}
	
	// Destroy the ship
	public void Explode () {
		// Runs the same death sequence as a mode-0 collision, with no ship_active or game-mode
		// check, using collider_tag to choose the gravity-orb death point.
		newExplosion = Instantiate(explosion, shipTransform.position, Quaternion.identity) as GameObject;

		AudioController.instance.PlayerExplosionSFX();
	
		death_x = shipTransform.position.x;
		death_y = shipTransform.position.y;
		
		GameEngine.player_ship_alive = 0;
		if(collider_tag == "gravity_orb")
			GameEngine.instance.DestroyPlayerShip(0, -75);
		else
			GameEngine.instance.DestroyPlayerShip(death_x, death_y);
		newDeathIcon = Instantiate(death_icons, shipTransform.position, Quaternion.identity) as GameObject;
		Hypnotic.trance.SetFloorState(2);
		camp_time = 0;
				
		Destroy(shipModel);
		Destroy(gameObject);

		GameEngine.stats_player_total_deaths += 1;
	}
}
