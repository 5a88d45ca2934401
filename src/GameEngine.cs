/*
 * Runs one play session from a single scene-wide engine whose state is mostly public static
 * fields, which the ship controller, HUD, enemies and audio read and write directly. Start loads
 * the saved controller and tutorial settings and calls NewGame, which resets score, lives and
 * stats and builds level 1: shield generators in a ring around a data core, plus waypoint arrows
 * that point to them. Update drives all timed behaviour every frame: respawn, the enemy spawn
 * timer, the difficulty ramp, bullet-time and shield countdowns, combo, message and achievement
 * timeouts, the data-core countdown and the waypoint display. Outside calls such as
 * DestroyShieldGenerator, DestroyEnemyShip, TrackPlayerKill and DestroyPlayerShip feed scoring,
 * achievements and level flow. A level normally goes BuildNextLevel, StartLevel, a ghost ship from
 * SpawnPlayerShip or ReSpawnPlayerShip, the live ship from ActivatePlayerShip, then LevelComplete
 * and NextLevel, or GameOver once lives run out.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnApplicationQuit. GameOver calls ExitBulletTime through it.
	/// </summary>
	public static  GameEngine instance;
	
	/// <summary>
	/// Takes the value of instance when the class's static fields initialize, which happens before
	/// any Awake runs, and it does not follow later changes to instance.
	/// </summary>
	public static GameEngine global = instance;
	
	/// <summary>
	/// Kept equal to Time.timeScale whenever it changes. Bullet time lowers it toward 0.625, and
	/// LevelComplete, GameOver, ExitBulletTime, DeactivateShield and DestroyPlayerShip set it back
	/// to 1.
	/// </summary>
	public static	float 	game_speed = 1;
	
	/// <summary>
	/// controller_type selects the ship prefabs and the desktop controller: 1 and 3 both use the
	/// arcade controller and 2 uses the DS one. Start and NewGame reload it from PlayerPrefs, where
	/// a missing key reads as 0, and 0 matches no switch case.
	/// </summary>
	public static 	int 	controller_type = 2,
							stats_bonus = 1,
							level = 1,
							
							game_mode;
	
	/// <summary>
	/// SetDifficulty resets difficulty_modifier to 1, and Update multiplies it by 1.025 at each
	/// difficulty step. SetDifficulty also sets points_modifier to 1, 2 or 3 by skill.
	/// </summary>
	public static	float	difficulty_modifier = 1,
							points_modifier		= 1;
	
	public static string	msg = string.Empty;
	
	public static	float	msg_interval = 1;
	
	public static	int		testing = 1;
	
	public static	float	camera_depth = -45;
	
	public static	int		objective_percent = 100;
	
	/// <summary>
	/// Edges of the square arena on x and y. EnemySpawnPosition pulls spawn points back inside
	/// them, and special waves place enemies at or near the corners.
	/// </summary>
	int 		level_min = -100,
				level_max = 100;
	
	float		min_distance = -15,
				max_distance = 15;
	
	/// <summary>
	/// BuildNextLevel sets this to the generator count, from 1 to 6.
	/// </summary>
	int			level_default_floor = 1;
					
	public GameObject 	Game_Controller_1,
	
						Game_Controller_2,
		
						Game_Controller_3;
						
	/// <summary>
	/// ShowHUD fills these with the static output of the desktop controller it creates, so other
	/// code can reach the controller through them.
	/// </summary>
	public static object controller_1, controller_2, controller_3;
						
	private GameObject 	temp_controller;
						
	public GameObject 	UI;
	
	private GameObject 	newUI;
	
	public GameObject 	Player_Ship_BASIC, 
						
						Player_Ship_DS, 
						
						Player_Ship_ADV,
						
						Player_Ghost_Ship_BASIC, 
						
						Player_Ghost_Ship_DS, 
						
						Player_Ghost_Ship_ADV,
						
						Explosion,
						
						Blast_Radius;
						
	/// <summary>
	/// newShip holds the ghost or live ship prefab currently in play, and it is destroyed on death
	/// and at level end. newShipModel is the model found inside it by name, and shipTransform and
	/// shipRB come from that model.
	/// </summary>
	private GameObject 	newShip,
						
						newShipModel,
						
						newShipParent;

	public static Transform shipTransform;
	
	public static Rigidbody shipRB;
	
	public static Ship_Controller shipFunctions;
	
	/// <summary>
	/// The sum of the absolute x and y velocity of the ship, refreshed each frame while the live
	/// ship exists. EnemySpawnPosition uses it to choose a farther spawn ring at higher speeds.
	/// </summary>
	public static	float	ship_velocity;			
	
	/// <summary>
	/// player_skill runs from 1 to 3. It comes from the profile, or is 2 when there is none, and
	/// player_max_skill is the highest skill unlocked so far. lives and bombs start at 3 in
	/// NewGame, and game_over becomes 1 once GameOver starts.
	/// </summary>
	public static int 		player_skill,
							
							player_max_skill,
							
							lives = 3,
							
							bombs = 3,
							
							game_over;
							
	/// <summary>
	/// start_game_time is taken on level 1 only, so game_time and stats_game_completion cover the
	/// whole run. countdown_timeout is an absolute Time.time deadline, and countdown_remaining is
	/// what is left of it.
	/// </summary>
	public static float 	start_game_time,
				
							game_time,
				
							stats_game_completion,
							
							countdown_timeout,
							
							countdown_remaining;
							
	/// <summary>
	/// Set to 1 while the data-core countdown from DestroyShieldGenerator runs. Update starts
	/// GameOver when the countdown reaches zero, and LevelComplete and GameOver clear it.
	/// </summary>
	public static int 		countdown_active;
	
	public static	float	player_highscore;
	
	public static	float	stats_level_completion,
							stats_player_total_kills,
							stats_player_total_deaths,
							stats_player_total_shots,
							stats_player_total_hits,
							stats_player_total_accuracy;
							
	public static	int		stats_achievements_unlocked;
	
	public static	float	level_start_time;
	
	int		start_level;
	
	float 	skill_modifier;
	
	public static	float	attack_speed_AF,
						
							attack_speed_F,
				
							attack_speed_D,
				
							attack_speed_C,
				
							attack_speed_T,
				
							attack_speed_Tr1,
				
							attack_speed_Tr2,
				
							attack_speed_S,
				
							attack_speed_Tri;
	
	public static float		drift_speed_A,
							
							drift_speed_T,
							
							bullet_speed_T,
							
							rate_of_fire_T;
							
	private	float 			total_points;
	
	/// <summary>
	/// msg_state is 1 while msg is on show. Update clears it once current_time passes msg_timeout.
	/// </summary>
	public static int 		msg_state;
	
	public static float 	msg_timeout,
							
							score,
							
							bullet_time_remaining;
							
	/// <summary>
	/// ActivateShield sets both flags to 1 and DeactivateShield clears both. Update runs the shield
	/// countdown from ship_cloaked.
	/// </summary>
	public static int 		shield_activated,
							
							ship_cloaked;
														
	/// <summary>
	/// Tracks how far the player has moved through the extra-life thresholds in AwardPoints, from 0
	/// to 7. Each threshold requires the previous one, so each gives one life per game. It is reset
	/// only by NewGame, even though the life score restarts at every death.
	/// </summary>
	int 					extra_life_awarded;
	
	public static int		skip_setup;
	
	public static Transform rigTransform;
	
	GameObject newCameraRig;
	
	/// <summary>
	/// The camera rig's z target during slow motion. dist is the remaining gap to that target.
	/// </summary>
	float		zoom_target = 35,
		
				dist;
	
	/// <summary>
	/// While this is non-zero and a ship model exists, Update keeps the rig's x and y on the ship.
	/// </summary>
	int 	camera_tracking;
	
	GameObject 	target;
	
	public GameObject 	ship_status;
	
	/// <summary>
	/// player_ship_alive is 1 only from ActivatePlayerShip until death, level end or game over. The
	/// ghost ship leaves it at 0, which keeps the enemy timer and waypoint arrows idle.
	/// </summary>
	public static int 	player_ship_alive,
						player_ship_spawned,
						player_bullettime_enabled;
	
	public Texture 	target_off,
					target_on_1,
					target_on_2;
	
	/// <summary>
	/// respawn_waiting is set by DestroyPlayerShip while lives remain, and Update spawns a ship
	/// once current_time reaches end_time.
	/// </summary>
	int 	respawn_waiting;
	
	float 	respawn_time = 1;
	
	int 	revival_waiting;
	
	public static float current_time;
	
	float 	start_time,
			end_time;
	
	/// <summary>
	/// The spawn position for the next ship. StartLevel resets it to (0, -75), and
	/// DestroyPlayerShip sets it to the point of death, so a respawn appears where the ship died.
	/// </summary>
	int spawn_player_x,
		spawn_player_y = -75;
		
	int	rand,
		remainder;		
	
	public GameObject 	Enemy_Drone_1,
						Enemy_Drone_2,
						Enemy_Drone_3,
						Enemy_Asteroid,
						Enemy_Tracer_1X,
						Enemy_Tracer_1Y,
						Enemy_Tracer_2,
						Enemy_Fighter_1,
						Enemy_Fighter_2,
						Enemy_Swarm_1,
						Enemy_Swarm_2,
						Enemy_Special_1,
						Enemy_Special_2,
						Enemy_Special_3; 
	
	public GameObject 	Spawn_Ring_Marker;
	
	public GameObject 	Waypoint_UI;
	
	public GameObject 	newWaypointUI;
	
					 Transform WaypointUITransform;
					 
	/// <summary>
	/// Both arrays hold 20 slots and are recreated by BuildNextLevel, LevelComplete and Main. Only
	/// the first num_waypoints entries are read.
	/// </summary>
	public Vector3[] Waypoint_Locations;
					 
	public GameObject[] Waypoint_Indicators;
	
	private	int num_waypoints;
	
	public static int 	show_objective;
	
	/// <summary>
	/// The nearest objective's screen position divided by the screen size, so it reads 0 to 1 while
	/// the point is on screen. show_objective is 1 while it is valid.
	/// </summary>
	public static Vector2	objective_position;
	
	Vector3 screen_position;
	
	int closest_waypoint_ID;
	
	float closest_waypoint_dist;
	
	public static Transform swarmTransform;
	
	GameObject newSpawn;
	
	/// <summary>
	/// Gates the enemy spawn timer in Update. ActivatePlayerShip sets it to 1, and spawning, death
	/// and level end clear it.
	/// </summary>
	int enemies_alert;
	
	/// <summary>
	/// Stays 1 while a SpawnEnemy coroutine is running, so Update never starts a second one. The
	/// coroutine clears it after its last wait.
	/// </summary>
	int	enemy_spawned;
	int 	spawn_enemy_x,
			spawn_enemy_y = -75;
	
	/// <summary>
	/// The number of seconds between spawn attempts. SetDifficulty sets it to 5, 3.5 or 2.5 by
	/// skill, and each difficulty step multiplies it by 0.9, clamped to the range 1 to 5. Tracer
	/// spawns also wait this long.
	/// </summary>
	float 	enemy_interval = 3.5f;
	float	next_enemy_time = 3.5f;
	
	/// <summary>
	/// total_enemies counts the live enemies this class spawned and has not yet seen die. Every
	/// spawn path checks it against max_enemies, which BuildNextLevel sets.
	/// </summary>
	public static int 	total_enemies,
						max_enemies;
	
	public static int 	total_fighters;
	
	public static int	swarm_active;
	
	/// <summary>
	/// Rolls from 1 to 99 made in SpawnEnemy. Together they pick a special wave or an ordinary
	/// drone mix.
	/// </summary>
	int 	enemy_difficulty,
			diversity,
			special_wave,
			wave_type;
	int 	easy_level,
			hard_level;
			
	GameObject 	enemy_object;
	string 		enemy_identifier;
	Vector3 	enemy_spawn_location;
	float 		spawn_dist;
	int 		num_spawn_positions;
	int 		spawn_radius;
	float 		spawn_offset_degrees;
	int 		random_location;
	float 		spawn_angle;
	Vector3 	spawn_position;
	int 		temp_corner;
	
	/// <summary>
	/// Tracer state: total_tracers counts live tracers, and trace_started and tracers_enabled are
	/// set by TracePlayerShip and cleared by KillTracers and level flow.
	/// </summary>
	public static int	total_blast_radius;
	
	public static int 	total_tracers;
	
	public static int 	trace_started;
	
	public static Vector3 last_tracer_origin;
	
	public static int 	tracers_enabled;
	
	public GameObject 			Data_Core_Shield; 
	
	public GameObject 			Data_Core;
	
	public GameObject 			Shield_Generator_1, 
								Shield_Generator_2, 
								Shield_Generator_3, 
								Shield_Generator_4;
								
	GameObject 					Shield_Generator_Type;

	public GameObject	 		Hard_Drive;
	
	public GameObject 			Data_Core_Exit;
	
	public GameObject			Data_Core_Defense_2,
								Data_Core_Defense_4, 
								Data_Core_Defense_8;
	
	GameObject 					Data_Core_Ref;
	
	GameObject newEnemyCore;
	
	GameObject newDataCore;
	
	GameObject newDataCoreShield;
	
	GameObject	newShieldGenerator;
	
	GameObject	newDataCoreExit;
	
	GameObject	newDataCoreDefense;
	
	float 		offset_degrees; 
	
	/// <summary>
	/// The ring radius used to place shield generators.
	/// </summary>
	float 		shield_gen_radius = 40, 
				shield_gen_angle;
	
	Vector3 	rotation_target;
	
	/// <summary>
	/// Per-life values that SpawnPlayerShip and HitPlayerShip reset. next_update_time is measured
	/// in seconds of this life, not in Time.time.
	/// </summary>
	public static float 	current_life_score, 
							current_life_kills,
							life_start_time,
							current_life_time,
							next_update_time;
	
	/// <summary>
	/// The current difficulty step. Update sets it to the number of whole 10-second intervals in
	/// the current life, and SpawnEnemy lowers its roll thresholds by this amount.
	/// </summary>
	public static int		difficulty_level = 1;
	
	float 	difficulty_level_interval = 10;
	
	/// <summary>
	/// The score multiplier, from 1 to 8, raised in AwardPoints as the life score passes
	/// next_bonus_level.
	/// </summary>
	public static float		bonus = 1;
	
	float 	bonus_interval = 500,
			next_bonus_level = 500;
	
	/// <summary>
	/// The number of generators left on this level. BuildNextLevel sets it, and
	/// DestroyShieldGenerator counts it down to 0.
	/// </summary>
	int 	num_generators = 3;
	
	/// <summary>
	/// Set to 1 once every generator is down. This keeps the countdown from starting twice, and it
	/// changes the floor and kill sounds.
	/// </summary>
	public static int		data_shield_disabled;
	
	public static int 	slow_motion;
	
	/// <summary>
	/// Absolute start and end times of the current shield or bullet-time window, set by
	/// ActivateShield.
	/// </summary>
	float 	start_bullet_time,
			bullet_time,
			end_bullet_time,
			bullet_time_transition = 0.5f;
	
	float 	pickups_collected;
	
	/// <summary>
	/// The combo state. combo_bonus runs from 1 to 10 and multiplies points, and combo_end is the
	/// absolute time after which Update ends the combo.
	/// </summary>
	int		combo_active;
	float 	combo_interval = 0.5f,
			combo_end = 0.5f;
	float 	combo_bonus = 1;
	
	public static int 	display_achievement; 
	
	public static	string display_achievement_name = string.Empty;
	
	float achievement_timeout;
	
	/// <summary>
	/// Each flag is 1 once its achievement is unlocked. CheckNewAchievements loads them from the
	/// profile, and every unlock check tests its flag first, so an achievement unlocks at most
	/// once.
	/// </summary>
	int	achievement_2,
		achievement_3,
		achievement_4,
		achievement_6,
		achievement_7,
		achievement_8,
		achievement_10,
		achievement_11,
		achievement_12,
		achievement_13,
		achievement_16,
		achievement_17,
		achievement_18,
		achievement_19,
		achievement_20,
		achievement_22,
		achievement_23,
		achievement_24,
		achievement_25,
		achievement_26,
		achievement_27,
		achievement_28,
		achievement_29,
		achievement_30,
		achievement_31,
		achievement_32,
		achievement_33,
		achievement_34,
		achievement_35,
		achievement_36;
	
	/// <summary>
	/// 1 only when a player profile exists. Every unlock check requires it, so no unlock calls
	/// reach a missing profile.
	/// </summary>
	int	achievements_enabled;
					
	int	show_tutorial;
	
	/// <summary>
	/// Six slots, indexed 0 to 5. A slot is set to true the first time its tutorial appears, and
	/// Main sets every slot back to false.
	/// </summary>
	public UnityScript.Lang.Array tutorials_shown = new UnityScript.Lang.Array(6);
	
	public static int	physics_update;
	
	// Nothing else sets the effects level. At 2 and up hits show the data core's health bar; at 3
	// rams on the core's gates flash their colour.
	public static int 	vfx_level = 3;
	
	public GameObject 	HL_initializing,
						HL_rewind;
		
	GameObject 			newTitle;
	
	public static int		player_reward_active;
	
	public static	float	player_reward_timeout = 2,
							player_reward_end;
	
	/// <summary>
	/// Scratch arrays that hold the results of tag searches before the objects are destroyed or
	/// read.
	/// </summary>
	GameObject [] 	player_ghost_icons,
					generators,
					data_cubes,
					player_ships,
					turrets,
					tracers;
		
	//	/////////////	
	//	/// INIT ///
	//	///////////										
	
	public void Awake()
	{
		// Takes the first GameEngine found in the scene, which need not be this component, and
		// only when no instance is set yet.
		if(!instance) instance = (GameEngine) FindObjectOfType(typeof(GameEngine));
		
		print("init" + name);
		
		// When the loading screen exists, this adds one loaded step and clears its continue flag.
		// Otherwise the scene is running on its own, so the floor and wall effects are enabled
		// here and the camera is moved to its start shot.
		if(UI_Load_New_Game.instance)
		{
			UI_Load_New_Game.load_game_progress += 1;
			
			UI_Load_New_Game.load_game_continue = 0;
		}
		else 
		{
			Debug.Log("INIT TEST ARENA SETUP");
			
			Hypnotic.trance.enabled 		= true;
			
			Hypnotic_Wall.trance.enabled 	= true;
			
			FX_Camera.display.Move_Camera("level_start");
		}
		 
	}
	
	public void OnApplicationQuit()
	{
		// Clears the static reference so it does not point at a destroyed object after quitting.
		instance = null;
		
	}
	
	public void OnApplicationPause()
	{
		Debug.Log("APP PAUSED");
	}
	
	public void Start()
	{
		// Start runs after every Awake in the scene, so the rig and waypoint UI are found before
		// NewGame and StartLevel use rigTransform.
		newCameraRig 	= GameObject.Find("Follow_Rig");
		
		rigTransform 	= newCameraRig.transform;
		
		WaypointUITransform = Waypoint_UI.transform;
		
		controller_type = PlayerPrefs.GetInt("controller_mode");
		
		show_tutorial	= PlayerPrefs.GetInt("show_tutorial");
		
		Debug.Log("SHOW TUTORIAL " + show_tutorial);
		
		NewGame();
	}
	
	public void Update()
	{
		// Cached once per frame so that every timer below and PlayerMsg compare against the same
		// time.
		current_time = Time.time;
		
		//	///////////////////	
		//	///	RESPAWN	////
		//	/////////////////
		
		if (respawn_waiting == 1)
		{
			// This is the one-second delay set by DestroyPlayerShip. Spawning the ghost ship here
			// always goes through SpawnPlayerShip, which resets the life score, bonus and
			// difficulty.
			if (current_time >= end_time)
			{
				respawn_waiting = 0;
				
				SpawnPlayerShip();
			}
		}
		
		//	///////////////////////////	
		//	///	ENEMY SPAWN TIMER	////
		//	/////////////////////////////
		
		if ((enemies_alert == 1) && (current_time >= next_enemy_time) && 
				(enemy_spawned == 0) && (player_ship_alive == 1)) 
		{
			// The timer moves forward even when the enemy cap is reached, so a full arena waits a
			// whole interval before trying again. For example, at skill 2 with a 3.5 s interval,
			// an attempt at 10.0 s with 3 of 3 enemies alive next tries at 13.5 s.
			next_enemy_time = current_time + enemy_interval;

			if (total_enemies < max_enemies)
			{
				enemy_spawned = 1;
							
				StartCoroutine(SpawnEnemy());
			}
		}
		//	////////////////
		//	///	DIFFICULTY ///
		//	///////////////////
		current_life_time = current_time - life_start_time;
		
		// Steps fall on whole intervals of this life. For example, 25 s into a life with a 10 s
		// interval gives difficulty_level 2. Each step also multiplies difficulty_modifier by
		// 1.025 and, from step 1 on, enemy_interval by 0.9, so 3.5 becomes 3.15 and then 2.835,
		// and it never drops below 1.
		if((current_life_time >= next_update_time)) 
		{
			next_update_time = current_life_time + difficulty_level_interval;
			
			difficulty_level = (int)Mathf.Floor(current_life_time/difficulty_level_interval);
			
			difficulty_modifier *= 1.025f;
			
			if(difficulty_level > 0)
			{
				enemy_interval *= 0.9f;
				
				enemy_interval = Mathf.Clamp(enemy_interval, 1, 5);
			}
		}
		
		//	///////////////////////////////	
		//	///	BULLET TIME EFFECTS 	  ///
		//	/////////////////////////////////
		if (slow_motion == 1)
		{
			// Measures only the z gap between the rig and zoom_target. Each frame the lerp closes
			// a share of that gap, and it stops once the gap is under 0.025.
			dist = Vector3.Distance(new Vector3(rigTransform.position.x, rigTransform.position.y, zoom_target), rigTransform.position);
			
			if (dist >= 0.025f)
			{
				Vector3 rigPosition = rigTransform.position;
				
				rigPosition.z = Mathf.Lerp(rigTransform.position.z, zoom_target, Time.deltaTime * 2.5f);
				
				rigTransform.position = rigPosition;
			}
			
			// Each frame cuts the speed by 1% until the clamp holds it at 0.625. That takes about
			// 47 frames, so the slowdown runs faster at a higher frame rate.
			if (game_speed >= 0.625f)
			{
				game_speed *= 0.99f;
				
				game_speed = Mathf.Clamp(game_speed, 0.625f, 1);
				
				Time.timeScale = game_speed; 
			}
										
			// Reduces to end_bullet_time minus now, which is the seconds left plus the 1 the
			// countdown stops at. For example, in a 6-second window, 2 s in gives 4 and
			// bullet_time_remaining reads 3. At 1 or below, the window is over.
			Ship_Controller.hit_points = end_bullet_time - start_bullet_time - ((current_time) - start_bullet_time);
		
			bullet_time_remaining = Ship_Controller.hit_points - 1;
				
			if(Ship_Controller.hit_points <= 1) 
			{
				Ship_Controller.hit_points = 1;
				
				ExitBulletTime();
			}
			
			Ship_Controller.instance.BurnShield();
		}
		
		//	///////////////////////	
		//	///	ACTIVATE SHIELD	///
		//	/////////////////////////
		if (ship_cloaked == 1)
		{
			// Runs the same countdown as bullet time, except the readout is clamped to 0 to 5 and
			// reaching 1 ends the shield through DeactivateShield instead of ExitBulletTime.
			Debug.Log("Ship_cloaked");
			
			Ship_Controller.hit_points = end_bullet_time - start_bullet_time - ((current_time) - start_bullet_time);
			
			bullet_time_remaining = Mathf.Clamp(Ship_Controller.hit_points - 1, 0, 5);
			
			if(Ship_Controller.hit_points <= 1) 
			{
				Ship_Controller.hit_points = 1;
				
				DeactivateShield();
			}
		
			Ship_Controller.instance.BurnShield();
		}
		
		//	///////////////////////	
		//	///	END COMBO	  ///
		//	/////////////////////
		
		if ((combo_active == 1) && (current_time >= combo_end)) 
								EndCombo();
		
		//	///////////////////////	
		//	///	MESSAGE TIMEOUT 	///
		//	/////////////////////////
		if ((msg_state == 1) && (current_time >= msg_timeout)) msg_state = 0;
		
		//	///////////////////////////////	
		//	///	ACHIEVEMENT TIMEOUT  	///
		//	/////////////////////////////////
		
		if ((display_achievement == 1) && (current_time >= achievement_timeout)) display_achievement = 0;
		
		//	///////////////////////	
		//	///	SHIELD TIMEOUT  ///
		//	/////////////////////////
		
		if((countdown_active == 1) && (data_shield_disabled == 1))
		{
			// Compares Time.time against the absolute deadline set in DestroyShieldGenerator.
			// Because Time.time is scaled time, a slowed time scale also slows the countdown.
			countdown_remaining = countdown_timeout - Time.time;
			
			if(countdown_remaining <= 0)
			{
				// Cleared before GameOver starts so the countdown branch cannot start it again on
				// later frames.
				countdown_active = 0;
		
				StartCoroutine(GameOver());
			}
		}
		
		//	////////////////////////	
		//	///	TRACK PLAYER  	/////
		//	//////////////////////////
		if((camera_tracking != 0) && (newShipModel))
		{
			// Moves only x and then y, leaving the rig's z alone so the slow-motion zoom and
			// ExitBulletTime control depth.
			rigTransform.position = new Vector3(shipTransform.position.x, rigTransform.position.y, rigTransform.position.z);
			
			rigTransform.position = new Vector3(rigTransform.position.x, shipTransform.position.y, rigTransform.position.z);
		}
		
		// Outside the countdown, each waypoint more than 30 units from the ship gets an arrow
		// placed on the ship and turned toward it. Nearer waypoints hide their arrow, and the
		// nearest waypoint's screen position goes to the HUD when it is within 30 units.
		if ((countdown_active == 0) && (newShipModel) && (player_ship_alive == 1))
		{
			ship_velocity = Mathf.Abs(shipRB.velocity.x) + Mathf.Abs(shipRB.velocity.y);
		
			// 999 acts as a sentinel that any real distance replaces. With no waypoints the
			// distance stays 999, which is above 30, so no objective shows.
			closest_waypoint_ID = 999;
			
			closest_waypoint_dist = 999;
			
			for (int i = 0; i < num_waypoints; i++)
			{
				float waypoint_dist = Vector3.Distance(shipTransform.position, Waypoint_Locations[i]);
				
				if(waypoint_dist > 30)
				{
					if(Waypoint_Indicators[i].active == false) Waypoint_Indicators[i].SetActiveRecursively(true);
				
					Waypoint_Indicators[i].transform.position = shipTransform.position;
				
					// Uses world z as the up vector so the arrow turns within the play plane
					// toward its waypoint.
					Waypoint_Indicators[i].transform.LookAt(Waypoint_Locations[i], new Vector3(0, 0, 1));
				
					show_objective = 0;
				}
				else if (Waypoint_Indicators[i].active == true) Waypoint_Indicators[i].SetActiveRecursively(false);
				
				if (waypoint_dist < closest_waypoint_dist) 
				{
					closest_waypoint_dist 	= waypoint_dist;
					
					closest_waypoint_ID		= i;
				}
			}
			
			// show_objective is decided here from the nearest waypoint alone, whatever the loop
			// set for farther ones.
			if (closest_waypoint_dist < 30)
			{
				// Tutorial 1 shows the first time the ship comes within 30 units of a waypoint.
				if((show_tutorial == 1) && (!RuntimeServices.ToBool(tutorials_shown[1]))) 
				{
					tutorials_shown[1] = true;
					
					UI_Tutorials.instance.ShowTutorial(1);
				}
				
				show_objective = 1;
			
				screen_position 	= Camera.main.WorldToScreenPoint(Waypoint_Locations[closest_waypoint_ID]);
			
				// Dividing by the screen size gives a 0 to 1 position. For example, x 480 on a
				// 960-pixel-wide screen gives 0.5.
				objective_position	= new Vector2 (screen_position.x / Screen.width, screen_position.y / Screen.height);
			}
			else 
			{
				show_objective = 0;
			}
		}
		else
		{
			// With no live ship, or during the countdown, every arrow is hidden each frame. The
			// countdown branch below then turns arrow 0 back on when it is needed.
			for (int i = 0; i < num_waypoints; i++)
			{
				Waypoint_Indicators[i].SetActiveRecursively(false); 
			}
		}
		
		// During the countdown only arrow 0 is used, and it points at the world origin, where
		// DestroyShieldGenerator moved the data core. The same 30-unit rule decides whether the
		// arrow or the on-screen objective shows.
		if ((countdown_active == 1) && (newShipModel) && (player_ship_alive == 1))
		{
			ship_velocity = Mathf.Abs(shipRB.velocity.x) + Mathf.Abs(shipRB.velocity.y);
			
			float core_dist = Vector3.Distance(shipTransform.position, Vector3.zero);
				
			if(core_dist > 30)
				{
					if(Waypoint_Indicators[0].active == false) Waypoint_Indicators[0].SetActiveRecursively(true);
				
					Waypoint_Indicators[0].transform.position = shipTransform.position;
				
					Waypoint_Indicators[0].transform.LookAt(Vector3.zero, new Vector3(0, 0, 1));
				
					show_objective = 0;
				}
				else 
				{
					if (Waypoint_Indicators[0].active == true) Waypoint_Indicators[0].SetActiveRecursively(false);
			
					screen_position 	= Camera.main.WorldToScreenPoint(Vector3.zero);
			
					objective_position	= new Vector2 (screen_position.x / Screen.width, screen_position.y / Screen.height);
					
					show_objective = 1;
				}
		}
	}
	
	//	//////////////////	
	//	///	GAME UPDATE	///
	//	////////////////////
	
	public void NewGame() 
	{
		// Resets all per-game state and rebuilds level 1. Enemies and tracers are cleared first,
		// and the old core, exit, shield, defense, generators and death icons are destroyed before
		// BuildNextLevel creates new ones, so nothing from a previous run remains.
		Debug.Log("//  NEW GAME  //");
		
		game_mode = 0;
		
		Hypnotic.trance.SetFloorState(1);
		
		// Plays an explosion and blast at the arena centre as the run starts.
		Instantiate(Explosion, Vector3.zero, Quaternion.identity);
		
		Instantiate(Blast_Radius, Vector3.zero, Quaternion.identity);
		
		KillEverything(); 
		
		controller_type = PlayerPrefs.GetInt("controller_mode");
		
		// Without a profile, skill and max skill both default to 2.
		if(Player_Profile.instance)
		{
			player_skill = Player_Profile.player_skill;
			
			player_max_skill = Player_Profile.player_max_skill;
		}
		else
		{
			player_skill = 2;
			
			player_max_skill = 2;
		}
		
		// Runs before any points can be awarded, so the unlock flags and achievements_enabled are
		// current when scoring begins.
		CheckNewAchievements();
		
		game_over = 0;
		
		AudioController.intro_played = 0;
		
		AudioController.audio_enabled = 1;
		
		Hypnotic.trance.SetFloorState(0);
		
		// SetDifficulty sets enemy_interval, the enemy speeds and the tracer values, and it resets
		// difficulty_level to 1.
		SetDifficulty(player_skill);
		
		level		= 1;
		score 		= 0;
		lives 		= 3;
		bombs 		= 3;
		bonus = 1;
		stats_level_completion 		= 0;
		stats_game_completion = 0;
		stats_bonus	= 1;
		stats_player_total_kills 	= 0;
		stats_player_total_deaths 	= 0;
		stats_player_total_shots 	= 0;
		stats_player_total_hits 	= 0;
		stats_player_total_accuracy	= 0;
		stats_achievements_unlocked	= 0;
		
		
		bullet_time_remaining 	= 0;
		
		extra_life_awarded		= 0;
	
		bonus_interval 				= 500;
		
		next_bonus_level 			= 500;
		
		countdown_active			= 0;
		
		// Removes the markers left at the positions of earlier deaths.
		player_ghost_icons = GameObject.FindGameObjectsWithTag("death_icon");
	
		for (int i = 0; i < player_ghost_icons.Length; i++) Destroy (player_ghost_icons[i]);
		
		if (newDataCore) Destroy (newDataCore);	
		
		
		if (newDataCoreExit) Destroy (newDataCoreExit);	
		
		if (newDataCoreShield) Destroy (newDataCoreShield);	
		
		if (newDataCoreDefense) Destroy (newDataCoreDefense);	
		
		generators = GameObject.FindGameObjectsWithTag("shield_generator");
	
		for (int g = 0; g < generators.Length; g++)
		{
			Debug.Log ("SHIELD GENERATOR FOUND / DESTROYED");
			
			Destroy (generators[g]);
		}
		
		Hypnotic.trance.SetFloorState(0);
		
		BuildNextLevel();
		
		// When the loading screen exists, the camera is left to that flow.
		if(!UI_Load_New_Game.instance)
		{
			FX_Camera.display.Move_Camera("game");
		}
	}

	public void StartLevel() 
	{
		Debug.Log("// START LEVEL //");
		
		// start_level prevents a second call from respawning the ship on the same level.
		// LevelComplete and GameOver clear it.
		if(start_level == 0)
		{
			start_level = 1;
			
			data_shield_disabled		= 0;
		
			// The shield or bullet-time readout starts from the ship's current hit points.
			bullet_time_remaining 		= Ship_Controller.hit_points;
			
			Debug.Log ("bullet_time_remaining " + bullet_time_remaining);
			
			// Taken on level 1 only, so the run's total time is measured from the first level.
			if(level == 1) start_game_time	= Time.time;

			level_start_time 			= Time.time;

			// Puts the rig and camera back at the player's start point, (0, -75), at the start of
			// every level.
			rigTransform.position 		= new Vector3 (0, -75, 0);
				
			FX_Camera.display.CameraPosition(new Vector3 (0, -75, camera_depth), 
					Quaternion.Euler(0,0,0));
		
			spawn_player_x 				= 0;

			spawn_player_y 				= -75;
		
			ShowHUD();
		
			// Level 1 uses SpawnPlayerShip, which also resets the life score, bonus and
			// difficulty. Later levels use ReSpawnPlayerShip, which keeps them, so a multiplier
			// carries from one level to the next.
			if(level == 1) SpawnPlayerShip();
		
			else ReSpawnPlayerShip();
		}
	}

	public void RestartGame() 
	{
		NewGame();
	}
	
	//	///////////////////////	
	//	///	LEVEL COMPLETE ///
	//	/////////////////////////
	
	public IEnumerator LevelComplete()
	{
		Debug.Log("//  LEVEL COMPLETE //");
		
		start_level = 0;
		
		game_speed = 1;
		
		Time.timeScale = game_speed;
		
		// Time spent on this level, measured from the level_start_time set in StartLevel.
		stats_level_completion = Time.time - level_start_time;
		
		// Types 1 and 3 share the arcade controller, as in ShowHUD.
		switch (controller_type)
		{
			case 1:
				Desktop_Controller_Arcade.output.Kill_Controller();
			break;
			
			case 2:
				Desktop_Controller_DS.output.Kill_Controller();
			break;
			
			case 3:
				Desktop_Controller_Arcade.output.Kill_Controller();
			break;
		}
		
		// Clearing these stops the enemy timer, camera follow and tracer logic in Update while the
		// level is torn down.
		player_ship_alive = 0;
		
		camera_tracking = 0;
		
		enemies_alert = 0;
		
		trace_started = 0;
		
		countdown_active	= 0;
		
		// Reads the time left on the countdown, so this check must come before countdown_remaining
		// is zeroed below. Finishing with 22 or more seconds left unlocks it.
		if((achievements_enabled == 1) && (achievement_25 == 0) && (countdown_remaining >= 22)) 
		{
			achievement_25 = 1;
			
			Player_Profile.instance.UnlockAchievement(25);
						
			AudioController.instance.AchievementSFX();
		}
		
		// The voice line depends on whether more than a second of the countdown was left.
		if (countdown_remaining > 1) Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_6"));
		else Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_14"));
		
		countdown_remaining = 0; 
		
		rigTransform.position = new Vector3(0, 0, 0);
		
		if(shipTransform) 
		{
			// Zeroes the ship's x and then y velocity before the ship is destroyed.
			shipRB.velocity = new Vector3(0, shipRB.velocity.y, shipRB.velocity.z);
			
			shipRB.velocity = new Vector3(shipRB.velocity.x, 0, shipRB.velocity.z);
		}
		
		Destroy (newShip);
		
		KillEverything();
		
		Hypnotic.trance.SetFloorState(0);
		
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("bullet");

		for (int i = 0; i < bullets.Length; i++) Destroy (bullets[i]);
		
		data_cubes = GameObject.FindGameObjectsWithTag("gravity_orb");

		for (int j = 0; j < data_cubes.Length; j++) Destroy (data_cubes[j]);
		
		Destroy (newDataCore);	
		
		if (newDataCoreDefense) Destroy (newDataCoreDefense);	
		
		generators = GameObject.FindGameObjectsWithTag("shield_generator");
	
		for (int g = 0; g < generators.Length; g++) Destroy (generators[g]);
		
		// With no waypoints, Update's arrow loops do nothing until BuildNextLevel refills the
		// arrays.
		num_waypoints = 0;
		
		Waypoint_Locations = new Vector3[20];
		
		Waypoint_Indicators = new GameObject[20];
		
		// A short pause after the cleanup before the transition music, exit object and camera move
		// begin.
		yield return new WaitForSeconds (0.125f);
		
		//GOTO NEXT LEVEL
		
		AudioController.instance.TriggerTrackEvent("transition");
		
		newDataCoreExit = Instantiate(Data_Core_Exit, new Vector3 (0, 0, 15), Quaternion.identity) as GameObject;
		
		FX_Camera.display.Move_Camera("next_level");
		
		// The level bonus is 500 × level × skill. For example, level 4 at skill 2 gives 4000
		// before AwardPoints adds level − 1 and applies the combo and bonus multipliers.
		AwardPoints ( 500 * level * player_skill);
		
		// Reaching a level at a given skill unlocks these achievements: level 3 at skill 1, levels
		// 5 and 8 at skill 2, and level 8 at skill 3.
		if((achievements_enabled == 1) && (achievement_13 == 0) && (player_skill == 1) && (level == 3)) 
		{
			achievement_13 = 1;
			
			Player_Profile.instance.UnlockAchievement(13);
						
			AudioController.instance.AchievementSFX();
		}
		
		if((achievements_enabled == 1) && (achievement_22 == 0) && (player_skill == 2) && (level == 5)) 
		{
			achievement_22 = 1;
			
			Player_Profile.instance.UnlockAchievement(22);
						
			AudioController.instance.AchievementSFX();
		}
		
		if((achievements_enabled == 1) && (achievement_27 == 0) && (player_skill == 2) && (level == 8)) 
		{
			achievement_27 = 1;
			
			Player_Profile.instance.UnlockAchievement(27);
						
			AudioController.instance.AchievementSFX();
		}
		
		if((achievements_enabled == 1) && (achievement_30 == 0) && (player_skill == 3) && (level == 8)) 
		{
			achievement_30 = 1;
			
			Player_Profile.instance.UnlockAchievement(30);
						
			AudioController.instance.AchievementSFX();
		}
	}
	
	//	///////////////////////	
	//	///	NEXT  LEVEL  /////
	//	////////////////////////
	public void NextLevel() 
	{
		Debug.Log("//  NEXT LEVEL //");
		
		// Clears the entity manager's records before the next level spawns anything.
		Entity_Manager.GetInstance().ResetManager();
		
		// The level is raised before BuildNextLevel, which reads it for the floor, enemy cap and
		// generator count.
		level += 1;
		
		Destroy(newDataCoreExit);
		
		BuildNextLevel();
		
		FX_Camera.start_game_called		= 0;
		
		FX_Camera.display.Move_Camera("level_scan");	
		// Shows the level scan UI, which ShowUI creates only when the HUD is not already in that
		// state.
		ShowUI("level_scan");
	}
	
	//	////////////////////////	
	//	///	GAME OVER   //////
	//	///////////////////////
	public IEnumerator GameOver() 
	{
		Debug.Log("//  GAME OVER //");
		
		start_level = 0;
		
		game_over = 1;
		
		// A last life lost during the countdown must not let it run out into a second game over.
		countdown_active = 0;
		
		game_speed = 1;
		Time.timeScale = game_speed;				
	
		KillEverything();
		
		Entity_Manager.GetInstance().ResetManager();
		
		// Runs only when some desktop controller output exists, and then picks the one for the
		// current controller type.
		if(Desktop_Controller_Arcade.output || Desktop_Controller_DS.output) 
		{
		switch (controller_type)
		{
			case 1:
				Desktop_Controller_Arcade.output.Kill_Controller();
			break;
		
			case 2:
				Desktop_Controller_DS.output.Kill_Controller();
			break;
		
			case 3:
				Desktop_Controller_Arcade.output.Kill_Controller();
			break;
		}}
		
		AudioController.instance.GameOverAudio();
		
		player_ships = GameObject.FindGameObjectsWithTag("player_ship");

		for (int i = 0; i < player_ships.Length; i++)
		{
			Destroy (player_ships[i]);
		}
		
		// Goes through instance because this is a coroutine on the same object. It resets the time
		// scale and the rig depth if the shield was up.
		if(shield_activated == 1) instance.ExitBulletTime();
		
		camera_tracking = 0;
		
		bullet_time_remaining = 0;
		
		KillEverything();
		
		player_ship_alive = 0;
		
		stats_game_completion = Time.time - start_game_time;
		
		// Accuracy is hits ÷ shots × 100, and 0 when there were no shots. For example, 30 hits
		// from 120 shots gives 25.
		stats_player_total_accuracy	= stats_player_total_shots > 0 ? stats_player_total_hits / stats_player_total_shots * 100 : 0;
		
		game_time = Time.time - start_game_time;
		
		// The 1.5-second pause gives the death effects time to play before the menu appears.
		yield return new WaitForSeconds (1.5f);
		
		// Ending a run past level 3 at skill 1 unlocks skill 2, and past level 8 at skill 2
		// unlocks skill 3. The new maximum is stored in PlayerPrefs and on the profile, and the
		// unlock screen replaces the game-over screen.
		if((player_skill == 1) && (player_max_skill == 1) && (level > 3)) 
		{
			Player_Profile.player_max_skill = 2;
			
			PlayerPrefs.SetInt("player_max_skill", 2);
			
			ShowUI("level_2_unlocked");
		}
		else if((player_skill == 2) && (player_max_skill == 2) && (level > 8)) 
		{
			Player_Profile.player_max_skill = 3;
			
			PlayerPrefs.SetInt("player_max_skill", 3);
			
			ShowUI("level_3_unlocked");
		}
		else ShowUI("game_over");
		
		// Float stats are cast to int before the profile stores them.
		if (Player_Profile.instance) Player_Profile.instance.StartCoroutine(Player_Profile.instance.UpdatePlayerStats((int)score, 
											(int)stats_player_total_kills, 
											(int)stats_player_total_deaths, 
											(int)stats_player_total_shots, 
											(int)stats_player_total_hits, 
											game_time, 
											level));
	}
	//	///////////////	
	//	///	HUD   /////
	//	/////////////////
	
	public void ShowHUD() 
	{
		Debug.Log("ShowHUD / CONTROLLER ID " + controller_type);
		
		// Creates the controller prefab for the current type, with the arcade prefab serving both
		// 1 and 3. A type outside 1 to 3 creates no controller.
		switch (controller_type)
		{
			case 1:
				temp_controller 	= Instantiate(Game_Controller_1, Vector3.zero, Quaternion.identity) as GameObject;

				controller_1		= Desktop_Controller_Arcade.output;
			break;
			
			case 2:
				temp_controller 	= Instantiate(Game_Controller_2, Vector3.zero, Quaternion.identity) as GameObject;
				
				controller_2		= Desktop_Controller_DS.output;
			break;
			
			case 3:
				temp_controller 	= Instantiate(Game_Controller_1, Vector3.zero, Quaternion.identity) as GameObject;
				
				controller_1		= Desktop_Controller_Arcade.output;
			break;
		}
	}

	//	/////////////	
	//	///	MENU ///
	//	///////////

	public void ShowUI(object state)
	{
		// level_scan creates the UI only when the HUD is not already in that state. The three
		// end-of-game states reuse a UI clone found by name and set HUD_state only when they have
		// to create a new one. Any other value does nothing.
		if((state as string) == "level_scan" && UI_HUD.HUD_state != "level_scan")
		{
			newUI = Instantiate(UI, Vector3.zero, Quaternion.identity) as GameObject;
		
			UI_HUD.HUD_state = state as string;
		}
		
		if((state as string) != "level_scan") 
		if((state as string) == "game_over" || (state as string) == "level_2_unlocked" || (state as string) == "level_3_unlocked")
		{
			newUI = GameObject.Find("UI_Game_Menus(Clone)");
			
			if(!newUI) 
			{	
				newUI = Instantiate(UI, Vector3.zero, Quaternion.identity) as GameObject;
				
				UI_HUD.HUD_state = state as string;
			}
		}
	}
	
	public void Kill_UI()
	{
		Debug.Log("KILL CURRENT UI MENU");
		
		UI_HUD.menu.Kill_UI();
	}
	
	//	////////////////////////	
	//	///	SET DIFFICULTY	///
	//	//////////////////////////
	
	public void SetDifficulty(int player_skill_level) 
	{
		Debug.Log("SET DIFFICULTY :" + player_skill_level);
	
		// Base values for every skill, which are scaled below by skill_modifier.
		attack_speed_AF = 0.01f;
				
		attack_speed_F = 1.0f;
				
		attack_speed_D = 0.625f;
				
		attack_speed_C = 0.25f;
				
		attack_speed_T = 0.125f;
				
		attack_speed_Tr1 = 1.5f;
				
		attack_speed_Tr2 = 1.5f;
				
		attack_speed_S = 0.125f;
				
		attack_speed_Tri = 0.25f;
				
		drift_speed_A = 1.0f;
				
		drift_speed_T = 0.25f;
		
		difficulty_modifier = 1;
		
		difficulty_level = 1;
		
		// A skill outside 1 to 3 leaves skill_modifier, enemy_interval, the tracer values and
		// points_modifier as they were, so the base values are scaled by the previous modifier, or
		// by 0 before the first call.
		switch(player_skill_level)
		{
			case 1:
			
				skill_modifier 		= 0.5f;
				
				enemy_interval		= 5;
				
				bullet_speed_T 		= 3.25f;
				
				rate_of_fire_T 		= 0.75f;
				
				points_modifier		= 1;
			break;
			
			case 2:
			
				skill_modifier 		= 1f;
				
				enemy_interval		= 3.5f;
				
				bullet_speed_T 	    = 5.0f;
				
				rate_of_fire_T		= 0.625f;
				
				points_modifier		= 2;
			break;
			
			case 3:
			
				skill_modifier 		= 1.5f;
				
				enemy_interval		= 2.5f;
				
				bullet_speed_T 	    = 5.0f;
				
				rate_of_fire_T		= 0.5f;
				
				points_modifier		= 3;
			break;
		}
		
		// Every attack and drift speed scales by 0.5, 1 or 1.5 by skill. For example,
		// attack_speed_D is 0.625 × 1.5 = 0.9375 at skill 3.
		attack_speed_AF		*= skill_modifier;

		attack_speed_F 		*= skill_modifier;
				
		attack_speed_D 		*= skill_modifier;
				
		attack_speed_C 		*= skill_modifier;
				
		attack_speed_T 		*= skill_modifier;
				
		attack_speed_Tr1 	*= skill_modifier;
				
		attack_speed_Tr2 	*= skill_modifier;
				
		attack_speed_S 		*= skill_modifier;
				
		attack_speed_Tri 	*= skill_modifier;
				
		drift_speed_A 		*= skill_modifier;
				
		drift_speed_T 		*= skill_modifier;
	}
	
	//	/////////////////////////////	
	//	///	CHECK ACHIEVEMENTS	//////
	//	///////////////////////////////
	
	public void CheckNewAchievements()
	{
		// Copies each achievement's saved state from the profile. Without a profile the flags keep
		// their values and achievements_enabled turns every unlock check off.
		if(Player_Profile.instance)
		{
			achievement_2 = Player_Profile.instance.CheckAchievement(2);
		
			achievement_3 = Player_Profile.instance.CheckAchievement(3);
		
			achievement_4 = Player_Profile.instance.CheckAchievement(4);
		
			achievement_6 = Player_Profile.instance.CheckAchievement(6);
		
			achievement_7 = Player_Profile.instance.CheckAchievement(7);
		
			achievement_8 = Player_Profile.instance.CheckAchievement(8);
		
			achievement_10 = Player_Profile.instance.CheckAchievement(10);
		
			achievement_11 = Player_Profile.instance.CheckAchievement(11);
		
			achievement_12 = Player_Profile.instance.CheckAchievement(12);
		
			achievement_13 = Player_Profile.instance.CheckAchievement(13);
		
			achievement_16 = Player_Profile.instance.CheckAchievement(16);
		
			achievement_17 = Player_Profile.instance.CheckAchievement(17);
		
			achievement_18 = Player_Profile.instance.CheckAchievement(18);
		
			achievement_19 = Player_Profile.instance.CheckAchievement(19);
		
			achievement_20 = Player_Profile.instance.CheckAchievement(20);
		
			achievement_22 = Player_Profile.instance.CheckAchievement(22);
		
			achievement_23 = Player_Profile.instance.CheckAchievement(23);
		
			achievement_24 = Player_Profile.instance.CheckAchievement(24);
		
			achievement_25 = Player_Profile.instance.CheckAchievement(25);
		
			achievement_26 = Player_Profile.instance.CheckAchievement(26);
		
			achievement_27 = Player_Profile.instance.CheckAchievement(27);
		
			achievement_28 = Player_Profile.instance.CheckAchievement(28);
		
			achievement_29 = Player_Profile.instance.CheckAchievement(29);
		
			achievement_30 = Player_Profile.instance.CheckAchievement(30);
		
			achievement_31 = Player_Profile.instance.CheckAchievement(31);
		
			achievement_32 = Player_Profile.instance.CheckAchievement(32);
		
			achievement_33 = Player_Profile.instance.CheckAchievement(33);
		
			achievement_34 = Player_Profile.instance.CheckAchievement(34);
		
			achievement_35 = Player_Profile.instance.CheckAchievement(35);
		
			achievement_36 = Player_Profile.instance.CheckAchievement(36);
			
			achievements_enabled = 1;
		}
		else achievements_enabled = 0;
		
	}
	
	//	//////////////////////	
	//	///	BUILD LEVEL	///
	//	////////////////////
	
	public void BuildNextLevel() 
	{
		// Level 1 keeps the current floor. Levels 2 to 6 load the floor with their own number, and
		// higher levels load floor 0.
		if(level > 1) 
		{
			if(level >= 1 && level <= 6)
			{
				Hypnotic.trance.LoadFloor(level);
			}
			else 
			{
				Hypnotic.trance.LoadFloor(0);
			}
		}
		
		data_shield_disabled = 0;
		
		newDataCoreShield 	= Instantiate(Data_Core_Shield, new Vector3 (0, 0, -150), Quaternion.identity) as GameObject;
		
		newDataCore 	= Instantiate(Data_Core, new Vector3 (0, 0, 20), Quaternion.identity) as GameObject;
		
		// Skill 1 allows 3 enemies on levels 1 and 2. Otherwise the cap equals the level number.
		if(player_skill == 1 && level < 3) max_enemies = 3;
		
		else max_enemies = level;
		
		if (level >= 1 && level <= 5) num_generators = level;
		
		else if (level >= 6 && level <= 8) num_generators = 6;
		
		// This clamp sets the final generator count, so level 1 gives 1, level 4 gives 4 and level
		// 9 gives 6.
		num_generators = Mathf.Clamp (level, 1, 6);
		
		// offset_degrees is a fixed turn added to every generator's rotation, and it depends only
		// on the generator count.
		switch(num_generators)
		{
			case 1:
			
				offset_degrees = 90;
				
				level_default_floor = 1;
			break;
			
			case 2:
			
				offset_degrees = 0;
				
				level_default_floor = 2;
			break;
			
			case 3:
			
				offset_degrees = 90;
				
				level_default_floor = 3;
			break;
			
			case 4:
			
				offset_degrees = 45;
				
				level_default_floor = 4;
			break;
			
			case 5:
			
				offset_degrees = 90;
				
				level_default_floor = 5;
			break;
			
			case 6:
			
				offset_degrees = 0;
				
				level_default_floor = 6;
			break;
		}
		
		// Random.Range with int bounds excludes the upper bound, so rand runs from 1 to 99. Skill
		// 1 always uses generator type 1, skill 2 splits about half and half between types 1 and
		// 2, and skill 3 splits roughly into quarters across types 1 to 4.
		rand = UnityEngine.Random.Range(1, 100);
		
		if(player_skill == 1) 
		{
			Shield_Generator_Type = Shield_Generator_1;
		}
		else if (player_skill == 2)
		{
			if(rand <= 50) 		Shield_Generator_Type = Shield_Generator_1;
			
			if(rand >= 51) 		Shield_Generator_Type = Shield_Generator_2;
		}
		else
		{
			if(rand <= 25) 		Shield_Generator_Type = Shield_Generator_1;
			
			if(rand >= 26 && rand <= 50) 	Shield_Generator_Type = Shield_Generator_2;
				
			if(rand >= 51 && rand <= 75) 	Shield_Generator_Type = Shield_Generator_3;
				
			if(rand >= 76) 		Shield_Generator_Type = Shield_Generator_4;
		}
		
		num_waypoints = num_generators;
		
		Waypoint_Locations = new Vector3[20];
		
		Waypoint_Indicators = new GameObject[20];
		
		// Each generator is created at the origin and turned about z by offset_degrees plus i
		// shares of 360. For example, with 4 generators and offset 45, i = 1 to 4 gives 135, 225,
		// 315 and 405 (that is, 45) degrees.
		for (int i = 1; i <= num_generators; i++) 
		{
			shield_gen_angle 	= i * Mathf.PI * 2 / num_generators;
			
			rotation_target 	= new Vector3(Mathf.Cos(shield_gen_angle), 
					Mathf.Sin(shield_gen_angle), 0) * shield_gen_radius;
			
			newShieldGenerator = Instantiate(Shield_Generator_Type, Vector3.zero, Quaternion.identity) as GameObject;
			
			newShieldGenerator.transform.Rotate(new Vector3(0, 0, 1) * offset_degrees);
			
			newShieldGenerator.transform.Rotate(new Vector3(0, 0, 1) * (360f / num_generators) * i);
		}
		
		// Waypoints are read from objects tagged waypoint_indicator after the generators are
		// created. Their positions and objects fill the arrays, which Update uses for the arrows.
		generators = GameObject.FindGameObjectsWithTag("waypoint_indicator");

		for (int i = 0; i < generators.Length; i++)
		{
			Waypoint_Indicators[i] =  generators[i];
			
			Waypoint_Locations[i] =  generators[i].transform.position; 
		}
		
		trace_started 	= 0;
	}

	//	////////////////////////////////	
	//	///	DESTROY SHIELD GENERATOR  //
	//	//////////////////////////////////

	public IEnumerator DestroyShieldGenerator() 
	{
		// Each destroyed generator lowers the count and clears tracers. The countdown begins only
		// at 0, and the data_shield_disabled check keeps it from starting twice.
		num_generators -= 1;
		
		AudioController.instance.PlayerExplosionSFX();
		
		KillTracers();
		
		trace_started = 0;
		
		if(num_generators == 0 && data_shield_disabled == 0) 
		{
			if((show_tutorial == 1) && (!RuntimeServices.ToBool(tutorials_shown[2]))) 
			{
				tutorials_shown[2] = true;
				
				UI_Tutorials.instance.ShowTutorial(2);
			} 
			
			data_shield_disabled = 1;
			
			tracers_enabled = 0;
			
			//	//////////////////////	
			//	///	COUNTDOWN !  ///
			//	////////////////////////
			
			AudioController.instance.TriggerTrackEvent("countdown");
			
			Hypnotic.trance.SetFloorState(1);
			
			countdown_active 	= 1;

			// Sets an absolute deadline of 28.448 seconds in game time. Update counts it down and
			// calls GameOver when it runs out.
			countdown_timeout 	= Time.time + 28.448f;
			
			PlayerMsg("! ATTACK THE DATA CORE !");
			
			Destroy(newDataCoreShield);
			
			// The core moves to the origin, where the countdown arrow and objective in Update
			// point.
			newDataCore.transform.position = Vector3.zero;
			
			Waypoint_Indicators[0].SetActiveRecursively(true);
			
			GameObject newWaypointMarker = GameObject.Find("Waypoint_Marker");
			
			newWaypointMarker.renderer.enabled = true;
			
			Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_5"));
			
			// After a quarter second, a core defense may be added by skill and level. For example,
			// skill 3 on level 4 gets the 4 version, and skill 1 gets only the 2 version from
			// level 5 on.
			yield return new WaitForSeconds (0.25f);
			
			if(player_skill == 1 && level >= 5)
				newDataCoreDefense 	= Instantiate(Data_Core_Defense_2, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
			
			if(player_skill == 2) 
			{
				if (level == 5 || level == 6)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_2, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
					
				else if (level == 7)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_4, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
					
				else if (level >= 8)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_8, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
			}

			if(player_skill == 3) 
			{
				if (level <= 2)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_2, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
					
				else if (level == 3 || level == 4)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_4, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
					
				else if (level >= 5)
					newDataCoreDefense 	= Instantiate(Data_Core_Defense_8, 
						new Vector3 (0, 0, 1.5f), Quaternion.identity) as GameObject;
			}
		}
		else AudioController.instance.TriggerTrackEvent("break");
	}
	//	////////////////////	
	//	///	PLAYER MSG ///
	//	//////////////////

	public void PlayerMsg(object message) 
	{
		// The message stays up for msg_interval seconds from the current frame time, after which
		// Update clears msg_state. A new message replaces the old one and restarts the timer.
		msg 		= message as string;
				
		msg_state 	= 1;
		
		msg_timeout = current_time + msg_interval;
	}

	//	//////////////////////	
	//	///	COLLECT ITEM ///
	//	////////////////////////

	public void CollectPickUp() 
	{
		if((show_tutorial == 1) && (!RuntimeServices.ToBool(tutorials_shown[3]))) 
			{ 
				tutorials_shown[3] = true;
				
				UI_Tutorials.instance.ShowTutorial(3);
			}
			
		// A float count. Achievement 6 fires on exactly the 20th pickup.
		pickups_collected += 1;
		
		Ship_Controller.instance.Shield_Recharge();
		
		AudioController.instance.PickupSFX();
		
			// Checked after the recharge, so holding 10 or more seconds of bullet time at that
			// point unlocks it.
			if((achievements_enabled == 1) && (achievement_2 == 0) && (bullet_time_remaining >= 10)) 
			{
				achievement_2 = 1;
				
				Player_Profile.instance.UnlockAchievement(2);
				
				AudioController.instance.AchievementSFX();
			}
			
			if((achievements_enabled == 1) && (achievement_6 == 0) && (pickups_collected == 20)) 
			{
				achievement_6 = 1;
				
				Player_Profile.instance.UnlockAchievement(6);
				
				AudioController.instance.AchievementSFX();
			}
		
	}

	//	//////////////////////	
	//	///	AWARD  POINTS ///
	//	//////////////////////

	public float AwardPoints(float points) 
	{
		// Points are (points + level − 1) × combo × bonus. For example, 100 points on level 3 with
		// combo 2 and bonus 3 gives (100 + 2) × 2 × 3 = 612, and the whole amount goes to both
		// score and the life score.
		total_points 	= (	points + (level - 1)) * combo_bonus * bonus;
		
		score 			+= total_points;
		
			current_life_score 		+= total_points;
			
			Debug.Log("current life score " + current_life_score);
			
			// At skill 2 and above, the life score earns extra lives at 100000, 250000, 500000,
			// 1000000, 2000000, 6000000 and 10000000. Because of the step counter, each threshold
			// pays once per game.
			if((player_skill > 1) && (current_life_score >= 100000) && (extra_life_awarded == 0)) 
			{
				extra_life_awarded = 1;
				
				lives++;
				
				if((achievements_enabled == 1) && (achievement_10 == 0)) 
				{
						achievement_10 = 1;
						
						Player_Profile.instance.UnlockAchievement(10);
						
						AudioController.instance.AchievementSFX();
				}
			}
			
			if((player_skill > 1) && (current_life_score >= 250000) && (extra_life_awarded == 1)) 
			{
				extra_life_awarded = 2;
				
				lives++;
			}
			
			if((player_skill > 1) && (current_life_score >= 500000) && (extra_life_awarded == 2)) 
			{
				extra_life_awarded = 3;
				
				lives++;
			}
			
			if((player_skill > 1) && (current_life_score >= 1000000) && (extra_life_awarded == 3)) 
			{
				extra_life_awarded = 4;
				
				lives++;
			}
			
			if((player_skill > 1) && (current_life_score >= 2000000) && (extra_life_awarded == 4)) 
			{
				extra_life_awarded = 5;
				
				lives++;
			}
			
			if((player_skill > 1) && (current_life_score >= 6000000) && (extra_life_awarded == 5)) 
			{
				extra_life_awarded = 6;
				
				lives++;
			}
			
			if((player_skill > 1) && (current_life_score >= 10000000) && (extra_life_awarded == 6)) 
			{
				extra_life_awarded = 7;
				
				lives++;
			}	
			
				if((achievements_enabled == 1) && (achievement_17 == 0) && (current_life_score >= 100000)) 
				{
						achievement_17 = 1;
						
						Player_Profile.instance.UnlockAchievement(17);
				
						AudioController.instance.AchievementSFX();
				}
				
				if((achievements_enabled == 1) && (achievement_26 == 0) && (current_life_score >= 500000)) 
				{
						achievement_26 = 1;
						
						Player_Profile.instance.UnlockAchievement(26);
				
						AudioController.instance.AchievementSFX();
				}
				
				if((achievements_enabled == 1) && (achievement_4 == 0) && (score >= 100000)) 
				{
						achievement_4 = 1;
						
						Player_Profile.instance.UnlockAchievement(4);
				
						AudioController.instance.AchievementSFX();
				}
				
				if((achievements_enabled == 1) && (achievement_19 == 0) && (score >= 500000)) 
				{
						achievement_19 = 1;
						
						Player_Profile.instance.UnlockAchievement(19);
				
						AudioController.instance.AchievementSFX();
				}
				
				if((achievements_enabled == 1) && (achievement_29 == 0) && (score >= 1000000)) 
				{
						achievement_29 = 1;
						
						Player_Profile.instance.UnlockAchievement(29);
				
						AudioController.instance.AchievementSFX();
				}
		// Raises the bonus by at most one step per call. The threshold grows by a factor of 2 +
		// min(floor(level ÷ 2), 4): at level 1 the thresholds go 500, 1000, 2000, while at level 4
		// the factor is 4, so they go 500, 2000, 8000. After the bonus reaches 8, this only
		// rechecks the achievement.
		if (current_life_score > next_bonus_level) 
		{
			if (bonus < 8)
			{
				bonus 				+= 1;
				
				AudioController.instance.MultiplierIncrease();
				
				bonus_interval 		= bonus_interval * (2 + Mathf.Clamp(Mathf.Floor(level * 0.5f), 0, 4));
				
				next_bonus_level	= bonus_interval;
		
				Debug.Log ("//// BONUS UPGRADE / BONUS " + bonus + " / NEXT BONUS AT " + next_bonus_level);
				
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_9"));
				
				switch ((int)bonus)
				{
					case 2: 
					PlayerMsg("2X MULTIPLIER / PLASMA GUN");
					break;
					
					case 3:
					PlayerMsg("3X MULTIPLIER / LASER");
					break;
				
					case 4:
					PlayerMsg("4X MULTIPLIER / DUAL MACHINEGUN");
					break;
				
					case 5: 
					PlayerMsg("5X MULTIPLIER / DUAL PLASMA");
					break;
					
					case 6:
					PlayerMsg("6X MULTIPLIER / DUAL LASER");
					break;
				
					case 7:
					PlayerMsg("7X MULTIPLIER / TRIPLE GUN");
					break;
					
					case 8: 
					PlayerMsg("8X MULTIPLIER / SUPERGUN");
					break;
				}
			}	
			
			if((achievements_enabled == 1) && (achievement_24 == 0) && (bonus == 8)) 
			{
				achievement_24 = 1;
				
				Player_Profile.instance.UnlockAchievement(24);
				
				AudioController.instance.AchievementSFX();
			}
		}

		
		// Only the returned value is clamped to 0 to 9999. The score has already taken the full
		// amount.
		return Mathf.Clamp(total_points, 0, 9999);
	}

	//	//////////////////////	
	//	///	AWARD  COMBO ///
	//	//////////////////////

	public void AwardCombo() 
	{
		// A kill within the open window extends it by 0.5 s and raises combo_bonus by 1, up to 10.
		// The first kill only opens the window, so the second kill in a row makes the combo 2.
		if(combo_active == 1)
		{
			combo_end = Time.time + combo_interval;
			
			combo_bonus += 1;
			
			combo_bonus = Mathf.Clamp(combo_bonus, 1, 10);
			
			// A combo message shows only when no other message is on screen, so it never cuts one
			// short.
			if((combo_bonus > 1) && (msg_state == 0))
			{
				switch((int)combo_bonus) {
					case 2: 
						Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_15"));
					
						PlayerMsg("2X COMBO");
					break;
				
					case 3:
						PlayerMsg("3X COMBO");
					break;
					
					case 4:
						PlayerMsg("4X COMBO");
					break;
				
					case 5:
						Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_12"));
					
						PlayerMsg("5X COMBO");
					break;
				
					case 6:
						PlayerMsg("6X COMBO");
					break;
					
					case 7:
						PlayerMsg("7X COMBO");
					break;
				
					case 8:
						PlayerMsg("8X COMBO");
					break;
				
					case 9:
						PlayerMsg("9X COMBO");
					break;
					
					case 10:
						Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_14"));
					
						PlayerMsg("10X COMBO");
					break;
				}
			}
		}
		
		if(combo_active == 0)
		{
			combo_active		= 1;
			
			combo_end 			= Time.time + combo_interval;
		}
		
		// The checks run after the combo update, so reaching 5 or 10 on this kill unlocks the
		// matching achievement.
		if((achievements_enabled == 1) && (achievement_3 == 0) && (combo_bonus == 5)) 
		{
			achievement_3 = 1;
			
			Player_Profile.instance.UnlockAchievement(3);
			
			AudioController.instance.AchievementSFX();
		}
		
		if((achievements_enabled == 1) && (achievement_16 == 0) && (combo_bonus == 10)) 
		{
			achievement_16 = 1;
			
			Player_Profile.instance.UnlockAchievement(16);
			
			AudioController.instance.AchievementSFX();
		}
	}

	public void EndCombo() 
	{
		// Update calls this once combo_end passes, which drops the multiplier back to 1 for the
		// next kill.
		combo_active 	= 0;
		
		combo_bonus 		= 1;
	}

	public void DisplayAchievement(string achievement_name)
	{
		display_achievement_name = achievement_name;
		
		display_achievement = 1;
		
		// The achievement banner stays up for 5 seconds, after which Update clears
		// display_achievement.
		achievement_timeout = current_time + 5;
		
	}
	
	public void EnterBulletTime(float duration) 
	{
		// Only raises the flag. Update then runs the zoom, slowdown and countdown from the start
		// and end bullet times that ActivateShield sets.
		slow_motion = 1;
	}
	
	public void ExitBulletTime() 
	{
		Debug.Log ("bullet_time_remaining " + bullet_time_remaining);
		
		slow_motion = 0;
		
		// Snaps the rig's depth straight back to 0, undoing the slow-motion zoom without easing.
		Vector3 rigPosition = rigTransform.position;
		
		rigPosition.z = 0;
		
		rigTransform.position = rigPosition;
		
		game_speed = 1;
		
		Time.timeScale = game_speed;
	}
	
	
	//	//////////////////////	
	//	///	SPAWN SHIP  /////
	//	////////////////////////

	public void SpawnPlayerShip() 
	{
		// Spawns the ghost ship and starts a fresh life: the life score, kills, bonus and timer
		// all reset, and player_ship_alive stays 0 until ActivatePlayerShip.
		KillTracers();
		
		Hypnotic.trance.LoadFloor(0);
		
		enemies_alert = 0;
		
		current_life_score = 0;
		
		current_life_time = 0;
		
		current_life_kills = 0;
		
		life_start_time = Time.time;
		
		next_update_time = current_life_time + difficulty_level_interval;
		
		// Difficulty starts from the total score, rounded up to whole 10000s, so a score of 25000
		// gives 3. Update's first step, 10 s into the life, replaces it with the life-time
		// formula, which gives 1.
		if(score > 0) difficulty_level = (int)Mathf.Ceil(score / 10000);
		
		else difficulty_level = 1;
		
		bonus = 1;
		
		bonus_interval = 500;
		
		next_bonus_level = 500;
		
		switch (controller_type) {
			case 1:
				newShip = Instantiate(Player_Ghost_Ship_BASIC, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 2:
				newShip = Instantiate(Player_Ghost_Ship_DS, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 3:
				newShip = Instantiate(Player_Ghost_Ship_ADV, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
		}

		// Finds the model by object name, so the ghost prefab for each controller type must
		// contain an object named Player_Ship_Ghost_Model.
		newShipModel 	= GameObject.Find("Player_Ship_Ghost_Model");
		
		shipTransform	= newShipModel.transform;
		
		shipRB			= shipTransform.rigidbody;
		
		player_ship_spawned = 1;
		
		player_ship_alive = 0;
		
		AudioController.instance.PlayerSpawnSFX();
		
		// Three lives means a fresh game, so the start title and voice play only then.
		if(lives == 3)
		{
			newTitle = Instantiate(HL_initializing, 
						new Vector3(rigTransform.position.x, rigTransform.position.y, -25), Quaternion.identity) as GameObject;
			
			Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_2"));
		}
	}

	/// <summary>
	/// Brings back the ghost ship at a new level start, keeping the life score, bonus and
	/// difficulty. Only the update timer moves forward from the current life time.
	/// </summary>
	public void ReSpawnPlayerShip() 
	{
		KillTracers();
		
		Hypnotic.trance.LoadFloor(0);
		
		enemies_alert = 0;
		
		// Reloads the shield or bullet-time readout from the ship's hit points, less the 1 the
		// countdown stops at.
		bullet_time_remaining 	= Ship_Controller.hit_points - 1;
		
		next_update_time 		= current_life_time + difficulty_level_interval;
		
		switch (controller_type) {
			case 1:
				newShip = Instantiate(Player_Ghost_Ship_BASIC, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 2:
				newShip = Instantiate(Player_Ghost_Ship_DS, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 3:
				newShip = Instantiate(Player_Ghost_Ship_ADV, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
		}

		newShipModel 	= GameObject.Find("Player_Ship_Ghost_Model");
		
		shipTransform	= newShipModel.transform;
		
		shipRB			= shipTransform.rigidbody;
		
		player_ship_spawned = 1;
		
		player_ship_alive = 0;
		
		AudioController.instance.PlayerSpawnSFX();
		
		newTitle = Instantiate(HL_initializing, 
						new Vector3(rigTransform.position.x, rigTransform.position.y, -25), Quaternion.identity) as GameObject;
	}
	
	public IEnumerator ActivatePlayerShip() 
	{
		// Before the shield falls, levels 1 to 6 load their own floor and higher levels load floor
		// 0. Once the shield is down, the floor goes to its countdown state.
		if(data_shield_disabled == 0)
		{
			if(level >= 1 && level <= 6)
			{
				Hypnotic.trance.LoadFloor(level);
			}
			else 
			{
				Hypnotic.trance.LoadFloor(0);
			}
		}
		else
		{
			Hypnotic.trance.SetFloorState(1);
		}
		
		switch (controller_type) {
			case 1:
				newShip = Instantiate(Player_Ship_BASIC, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 2:
				newShip = Instantiate(Player_Ship_DS, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
				
			case 3:
				newShip = Instantiate(Player_Ship_ADV, 
					new Vector3 (spawn_player_x, spawn_player_y, 0), Quaternion.identity) as GameObject;
				break;
		}

		// The live ship replaces the ghost. The model is found by name, so shipTransform and
		// shipRB now point at the live ship.
		newShipModel 	= GameObject.Find("Player_Ship_Model");
		
		shipTransform	= newShipModel.transform;
		
		shipRB			= shipTransform.rigidbody;
		
		Ship_Controller.instance.GetPlayerSettings();
		
		camera_tracking 	= 1;
		
		player_ship_alive 	= 1;
		
		Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_16"));
		
		Instantiate(Explosion, new Vector3
					(shipTransform.position.x, shipTransform.position.y, 25), Quaternion.identity);
		
		Instantiate(Blast_Radius, new Vector3
					(shipTransform.position.x, shipTransform.position.y, 25), Quaternion.identity);
		
		AudioController.instance.ExplosionSFX();
		
		bullet_time_remaining 	= Ship_Controller.hit_points - 1;
		
		if (lives == 3) FX_Camera.display.CameraBump(1);

		// Delays the first enemy by 3 seconds and clears the spawn and tracer state before
		// enemies_alert turns the timer on.
		next_enemy_time = current_time + 3;
		
		enemy_spawned = 0;
		
		trace_started = 0;
		
		total_tracers = 0;
		
		enemies_alert = 1;
		
		// Tutorial 0 shows 2 seconds into the first life of a game, and only once.
		if (lives == 3 && show_tutorial == 1 && (!RuntimeServices.ToBool(tutorials_shown[0]))) 
		{
			tutorials_shown[0] = true;
			
			yield return new WaitForSeconds (2);
		
			UI_Tutorials.instance.ShowTutorial(0);
		}

	}
	
	
	//	///////////////////////////	
	//	///	HIT PLAYER SHIP  	////
	//	/////////////////////////////

	public void HitPlayerShip() 
	{
		// A hit the shield absorbs: lives are unchanged, but the life score, kills, time, bonus
		// and difficulty restart as if a new life began.
		PlayerMsg("MULTIPLIER RESET");
		
		current_life_score = 0;
		
		current_life_time = 0;
		
		current_life_kills = 0;
		
		life_start_time = Time.time;
		
		next_update_time = current_life_time + difficulty_level_interval;
		
		if(score > 0) difficulty_level = (int)Mathf.Ceil(score / 10000);
		
		else difficulty_level = 1;
		
		bonus = 1;
		
		bonus_interval = 500;
		
		next_bonus_level = 500;
		
		AudioController.instance.TriggerTrackEvent("shield_death");
	}

	//	//////////////////////////	
	//	///	DESTROY PLAYER SHIP /
	//	////////////////////////////

	public void DestroyPlayerShip(float death_x, float death_y) 
	{
		// Restores normal speed in case the ship died during bullet time.
		if(Time.timeScale != 1)
		{
			game_speed = 1;
			
			Time.timeScale = game_speed;
		}
	
		player_ship_alive 		= 0;
	
		player_ship_spawned 	= 0;
	
		enemies_alert 			= 0;
	
		//	//////////////////////////	
		//	///	STOP ALL THE ENEMIES
		//	////////////////////////////
	
		KillEnemyShips();
	
		// Clears enemies and tracers so the respawned ship starts in a quiet arena.
		KillTracers();
	
		trace_started			= 0;
	
		//	///////////////////////////	
		//	///	RESET BULLET TIME
		//	/////////////////////////////
	
		bullet_time_remaining = 0;
	
		//	///////////////////////////	
		//	///	CLEAN THE GRID
		//	/////////////////////////////
	
		Hypnotic.trance.SetFloorState(0);
	
		//	////////////////////////////
		//	///	TRIGGER DEATH EFFECTS
		//	//////////////////////////////
	
		AudioController.instance.TriggerTrackEvent("death");
	
		// Truncated toward zero, so a death at x −12.7 respawns at −12.
		spawn_player_x			= (int)death_x;
	
		spawn_player_y			= (int)death_y;
	
		//	///////////////////////////////	
		//	///	DISABLE PLAYER CONTROLS
		//	/////////////////////////////////
	
		if(player_ship_alive == 0)
		{
			camera_tracking 		= 0;
		
			// Decrements once per call, and the controller display is then refreshed from the new
			// count.
			lives -= 1;
			
			if(Desktop_Controller_Arcade.output || Desktop_Controller_DS.output) 
			{
				switch (controller_type)
				{
					case 1:
						Desktop_Controller_Arcade.output.SetPlayerLives();
						
						Desktop_Controller_Arcade.output_rotation_angle = 0;
					break;
			
					case 2:
						Desktop_Controller_DS.output.SetPlayerLives();
						
						Desktop_Controller_DS.output_rotation_angle = 0;
					break;
			
					case 3:
						Desktop_Controller_Arcade.output.SetPlayerLives();
					break;
				}
			}
		}
		
		Destroy(newShip);
		
			// With lives left, Update respawns the ship once respawn_time (1 s) has passed. At
			// zero lives the game ends instead, once: a second hit in the same frame finds it over.
			if(lives >= 1) 
			{
				start_time 				= Time.time;
		
				end_time 				= start_time + respawn_time;
			
				respawn_waiting 		= 1;
			}
			else if(game_over == 0)
			{
				game_time = Time.time - start_game_time;
				
				StartCoroutine(GameOver());
			}
		
		//	///////////////////////	
		//	///	RESET SPAWN 	/////
		//	/////////////////////////
		
		Entity_Manager.GetInstance().ResetManager();
	}

	//	///////////////////////	
	//	///	PLAYER CONTROLS///
	//	/////////////////////////

	public void ActivateShield() 
	{
		// Needs some bullet time left. The ship is deactivated for the length of the shield, and
		// Update ends the shield through DeactivateShield.
		if(bullet_time_remaining > 0)
		{
			start_bullet_time = Time.time;

			// The end time is hit_points ahead, so the countdown in Update starts at hit_points and
			// stops at 1. For example, hit_points 6 gives 5 seconds of shield.
			end_bullet_time = Time.time + Ship_Controller.hit_points;
					
			Ship_Controller.instance.Deactivate();
			
			shield_activated = 1;
			
			ship_cloaked = 1;
			
			AudioController.instance.ExplosionSFX();
			
			Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_3"));
			
			PlayerMsg("+ BULLET.TIME / SLOW_MOTION +");
		}
	}
	
	public void DeactivateShield() 
	{
		// Does nothing once the ship is dead, so a shield ending after death does not reactivate a
		// destroyed ship.
		if(player_ship_alive == 1)
		{
			Ship_Controller.instance.Activate();
			
			game_speed = 1;
			
			Time.timeScale = game_speed;
			
			shield_activated = 0;
		
			ship_cloaked = 0;
			
			// The shield sound and voice play only when time is left over. A countdown that ran
			// out reaches here with a readout of 0 and ends silently.
			if(bullet_time_remaining > 0)
			{
				AudioController.instance.PlayerShieldSFX();
				
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_4"));
			}
		}
	}

	public void TrackPlayerShot() 
	{
		stats_player_total_shots += 1;
	}

	public void TrackPlayerHit() 
	{
		stats_player_total_hits += 1;
	}

	public void TrackPlayerKill() 
	{
		stats_player_total_kills += 1;
		
			current_life_kills += 1;
			
			// While the data shield is still up, every 5th kill in a life plays one fill sound and
			// every 10th plays another, so kill 10 plays both.
			if(data_shield_disabled == 0)
			{
				remainder = (int)(current_life_kills % 5);
				
				if(remainder == 0) AudioController.instance.TriggerSFX("fill_A");
				
				remainder = (int)(current_life_kills % 10);
				
				if(remainder == 0) AudioController.instance.TriggerSFX("fill_B");
			}
			
			// One kill during slow motion is enough to unlock this achievement.
			if((achievements_enabled == 1) && (achievement_8 == 0) && (slow_motion == 1)) 
			{
				achievement_8 = 1;
				
				Player_Profile.instance.UnlockAchievement(8);
						
				AudioController.instance.AchievementSFX();
			}	
			
			if((achievements_enabled == 1) && (achievement_7 == 0) 
					&& (stats_player_total_kills >= 100)) 
			{
				achievement_7 = 1;
				
				Player_Profile.instance.UnlockAchievement(7);
				
				AudioController.instance.AchievementSFX();
			}
			
			if((achievements_enabled == 1) && (achievement_18 == 0) 
					&& (current_life_kills >= 100)) 
			{
				achievement_18 = 1;
				
				Player_Profile.instance.UnlockAchievement(18);
				
				AudioController.instance.AchievementSFX();
			}
			
			if((achievements_enabled == 1) && (achievement_20 == 0) 
					&& (stats_player_total_kills >= 1000)) 
			{
				achievement_20 = 1;
				
				Player_Profile.instance.UnlockAchievement(20);
				
				AudioController.instance.AchievementSFX();
			}
			
			if((achievements_enabled == 1) && (achievement_23 == 0) 
					&& (stats_player_total_kills >= 10000)) 
			{
				achievement_23 = 1;
				
				Player_Profile.instance.UnlockAchievement(23);
				
				AudioController.instance.AchievementSFX();
			}
			
			if((achievements_enabled == 1) && (achievement_28 == 0) 
					&& (current_life_kills >= 500)) 
			{
				achievement_28 = 1;
				
				Player_Profile.instance.UnlockAchievement(28);
				
				AudioController.instance.AchievementSFX();
			}
	}

	//	/////////////////////	
	//	///	SPAWN ENEMY ///
	//	///////////////////
	public IEnumerator SpawnEnemy() 
	{
		// Each roll is from 1 to 99 because the int overload excludes 100.
		enemy_difficulty 	= UnityEngine.Random.Range(1, 100);
		
		diversity 			= UnityEngine.Random.Range(1, 100);
		
		special_wave 		= UnityEngine.Random.Range(1, 100);
		
		wave_type 			= UnityEngine.Random.Range(1, 100);
		
		// Higher difficulty lowers both thresholds. For example, at step 5 easy is 55 and hard is
		// 85, so rolls 1 to 55 give the easy mix, 56 to 84 the middle mix and 85 to 99 the hard
		// mix.
		easy_level 			= 60 - difficulty_level;
		
		hard_level 			= 90 - difficulty_level;
		
		// About a fifth of spawns take the special branch. With no swarm active, half of those go
		// to special waves: wave 1 needs an empty arena and otherwise falls back to a single
		// drone. The rest spawn drone type 1 or 2, because Range(1, 3) excludes 3.
		if(special_wave <= 20)
		{
			if(diversity <= 50 && swarm_active == 0)
			{
				if(wave_type <= 35) 
				{
					if(total_enemies == 0) StartCoroutine(SpawnSpecialWave(1));
					
					else SpawnEnemyDrone(1);
				}
				else StartCoroutine(SpawnSpecialWave(2));
			}
			else SpawnEnemyDrone(UnityEngine.Random.Range(1, 3));
		}
		else 
		{
				if(enemy_difficulty <= easy_level) 
				{
					if(diversity <= 50) SpawnEnemyDrone(1);
					
					else 
					{
						SpawnEnemyDrone(1);
						
						// Drones in a group come a quarter second apart. SpawnEnemyDrone checks
						// the cap for each one, so a group can be cut short.
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(3);
					}
				}
				
				if(enemy_difficulty > easy_level && enemy_difficulty < hard_level) 
				{
					if(diversity <= 50) SpawnEnemyDrone(2);
					
					else 
					{
						SpawnEnemyDrone(2);
						
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(3);
					}
				}
				
				if(enemy_difficulty >= hard_level) 
				{
					if(diversity <= 50) 
					{
						SpawnEnemyDrone(1);
						
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(1);
						
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(3);
					}
					
					else
					{
						SpawnEnemyDrone(1);
						
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(3);
						
						yield return new WaitForSeconds (0.25f);
						
						SpawnEnemyDrone(3);
					}
				}
		}
		
		// Cleared only after every wait, so Update cannot start another spawn while a group is
		// still arriving.
		enemy_spawned = 0;

	}

	//	/////////////////////	
	//	///	SPAWN DRONE ///
	//	/////////////////////

	public void SpawnEnemyDrone(int drone_type) 
	{
		// Any type other than 1 to 3 reuses the prefab chosen by the previous call.
		switch (drone_type)
		{
			case 1:
			
				enemy_object 		= Enemy_Drone_1;
			
				enemy_identifier	= "Enemy_Drone_1";
			break;
		
			case 2:
			
				enemy_object 		= Enemy_Drone_2;
			
				enemy_identifier	= "Enemy_Drone_2";
			break;
		
			case 3:
			
				enemy_object 		= Enemy_Drone_3;
			
				enemy_identifier	= "Enemy_Drone_3";
			break;
		}
		
		// The cap is checked again here because Update's check can be stale by the time later
		// drones in a group spawn.
		if(total_enemies < max_enemies)
		{
			newSpawn 				= Entity_Manager.GetInstance().Spawn(enemy_object, EnemySpawnPosition(), Quaternion.identity);
		
			total_enemies 			+= 1;
		
			AudioController.instance.EnemySpawnSFX();
		}

	}

	public IEnumerator SpawnSpecialWave(int wave_type) 
	{
		switch(wave_type)
		{
			case 1:
				
				// The four corner enemies spawn one second apart, and all four are counted only
				// after the last wait.
				if(total_enemies == 0)
				{
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Special_2, 
														new Vector3
														(level_min, 
																 level_min, 0), 
																 Quaternion.identity);
					
					yield return new WaitForSeconds (1);
					
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Special_2, 
														new Vector3
														(level_min, 
																 level_max, 0), 
																 Quaternion.identity);
					
					yield return new WaitForSeconds (1);
					
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Special_2, 
														new Vector3
														(level_max, 
																 level_min, 0), 
																 Quaternion.identity);
					
					yield return new WaitForSeconds (1);
					
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Special_2, 
														new Vector3
														(level_max, 
																 level_max, 0), 
																 Quaternion.identity);
					
					yield return new WaitForSeconds (1);
					
					total_enemies += 4;
				}
				
			break;
			
			case 2:
				
				if(total_enemies < max_enemies)
				{
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Special_3, EnemySpawnPosition(), Quaternion.identity);
					
					total_enemies += 1;
				}
			
			break;
			
			case 6:
				
				// Sends one fighter from near the top edge and one from near the bottom, at y 95
				// and −95, both on the ship's x. The top one is turned 180 degrees to face down.
				if(total_fighters == 0)
				{
					
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Fighter_1, 
														new Vector3
														(shipTransform.position.x, 
																 level_max - 5, 0), 
																 Quaternion.identity);
					
					newSpawn.transform.Rotate(0, 0, 180);
					
					newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Fighter_1, 
														new Vector3
														(shipTransform.position.x, 
																 level_min + 5, 0), 
																 Quaternion.identity);
					
					total_enemies += 2;
					
					total_fighters = 2;
				}
				
			break;
		}
	}

	public void SpawnEnemyFighter(int fighter_type) 
	{
		switch (fighter_type)
		{
			case 1:
			
				newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Fighter_1, 
												EnemySpawnPosition(), 
												Quaternion.identity);
				
				// Fighter type 1 turns to face the ship's current position as it spawns.
				newSpawn.transform.LookAt(shipTransform.position);
				
				total_enemies += 1;
				
				total_fighters += 1;
				
				AudioController.instance.EnemySpawnSFX();
			break;
		
			case 2:
			
				newSpawn = Entity_Manager.GetInstance().Spawn(Enemy_Fighter_2, 
											EnemySpawnPosition(), 
											Quaternion.identity);
				
				total_enemies += 1;
				
				total_fighters += 1;
				
				AudioController.instance.EnemySpawnSFX();
			break;
		}
	}

	public Vector3 EnemySpawnPosition() 
	{
		if(player_ship_alive == 1)
		{
			// The spawn ring widens with ship speed: 25 to 30 units at speed 10 or less, 31 to 40
			// between 10 and 30, and 41 to 55 at 30 or more.
			if(ship_velocity <= 10) spawn_dist = Mathf.Abs(UnityEngine.Random.Range(25f, 30f));
			
			if(ship_velocity > 10 && ship_velocity < 30) spawn_dist = Mathf.Abs(UnityEngine.Random.Range(31f, 40f));
			
			if(ship_velocity >= 30) spawn_dist = Mathf.Abs(UnityEngine.Random.Range(41f, 55f));
			
			// A ship that has stayed in place for 5 seconds or more gets enemies closer, from 10
			// to 20 units away.
			if(Ship_Controller.camping == 1 && Ship_Controller.camp_time >= 5) 
			{
				
				spawn_dist -= Ship_Controller.camp_time;
				
				spawn_dist = Mathf.Abs(UnityEngine.Random.Range(10f, 20f));
			}
		
			num_spawn_positions		= 36;
		
			spawn_radius			= (int)spawn_dist;
		
			spawn_offset_degrees	= 90;
		
			// Range(0, 35) with int bounds gives 0 to 34.
			random_location			= UnityEngine.Random.Range(0, num_spawn_positions - 1);
		
			// Walks 36 points spaced 10 degrees apart around the ship and keeps the chosen one.
			// For example, index 9 is 90 degrees, straight above the ship at the ring radius.
			for (int i = 0; i < num_spawn_positions; i++) 
			{
				spawn_angle 	= i * Mathf.PI * 2 / num_spawn_positions;
			
				spawn_position 	= shipTransform.position + 
										new Vector3(Mathf.Cos(spawn_angle), Mathf.Sin(spawn_angle), 0) * 
										spawn_radius;
				
				if (i == random_location)
				{
					spawn_enemy_x = (int)spawn_position.x;
			
					spawn_enemy_y = (int)spawn_position.y;
				}
			}
		}
		else
		{
			Debug.Log("---------> COMPUTER AI IS ATTEMPTING TO SPAWN RAPE <---------");
			
			// With no live ship, the spawn uses one of the four corners 10 units inside the edges.
			// Range(1, 5) gives 1 to 4.
			temp_corner = UnityEngine.Random.Range(1,5);
			
			switch (temp_corner)
			{
				case 1:
					spawn_enemy_x 	= level_min + 10;
					spawn_enemy_y 	= level_min + 10;
				break;
				case 2:
					spawn_enemy_x 	= level_min + 10;
					spawn_enemy_y 	= level_max - 10;
				break;
				case 3:
					spawn_enemy_x 	= level_max - 10;
					spawn_enemy_y 	= level_min + 10;
				break;
				case 4:
					spawn_enemy_x 	= level_max - 10;
					spawn_enemy_y 	= level_max - 10;
				break;
			}
		}
		

		// A point on or past an edge is moved 10 to 19 units inside it. For example, a ship at x
		// 90 with radius 30 at angle 0 gives 120, which moves to 81 to 90.
		if(spawn_enemy_x <= level_min) spawn_enemy_x = level_min + (10 + UnityEngine.Random.Range(0, 10));  
		
		if(spawn_enemy_x >= level_max) spawn_enemy_x = level_max - (10 + UnityEngine.Random.Range(0, 10));
		
		if(spawn_enemy_y <= level_min) spawn_enemy_y = level_min + (10 + UnityEngine.Random.Range(0, 10));
		
		if(spawn_enemy_y >= level_max) spawn_enemy_y = level_max - (10 + UnityEngine.Random.Range(0, 10));
				
		enemy_spawn_location	= new Vector3 (spawn_enemy_x, spawn_enemy_y, 0);
		
		return enemy_spawn_location;
	}

	//	//////////////////////////	
	//	///	DESTROY ENEMY SHIP /
	//	////////////////////////////

	public void DestroyEnemyShip(int points, Transform deathTransform) 
	{
		if((show_tutorial == 1) && (!RuntimeServices.ToBool(tutorials_shown[4]))) 
		{ 
			tutorials_shown[4] = true;
			
			UI_Tutorials.instance.ShowTutorial(4);
		}
		
		// The count is clamped so it never goes below zero.
		total_enemies 	-= 1;
		
		total_enemies 	= Mathf.Max (0, total_enemies);			
		
		AwardCombo();
		
		AwardPoints(points);
		
		// When no group is spawning, the next spawn attempt is pulled to 1.5 s from now.
		if (enemy_spawned == 0) next_enemy_time = current_time + 1.5f;
		
		AudioController.instance.EnemyExplosionSFX();
	}

	public void DestroyEnemyFighter(int points, Transform deathTransform) 
	{
		total_fighters 	-= 1;
		
		total_enemies 	-= 1;
		
		total_fighters 	= Mathf.Abs (total_fighters);
		
		Debug.Log("total_fighters " + total_fighters);
		
		// Once no fighters remain, trace_started clears so a new trace can begin.
		if(total_fighters <= 0) {
			total_fighters = 0;
			
			trace_started = 0;
		}
		
		AwardCombo();
		
		AwardPoints(points);
		
		AudioController.instance.EnemyExplosionSFX();
	}

	/// <summary>
	/// Static targets award points and play the break music event, but they are not counted in
	/// total_enemies.
	/// </summary>
	public void DestroyStaticEnemy(int points) 
	{
		AwardPoints(points);
		
		AudioController.instance.ExplosionSFX();
		
		AudioController.instance.TriggerTrackEvent("break");
		
	}
	
	public void DestroyDebris(int points, Transform deathTransform) 
	{
		AwardPoints(points);
		
		AudioController.instance.EnemyExplosionSFX();
	}
	
	public void RemoveEnemyShip() 
	{
		// For enemies that leave without being killed: no points or combo. As with kills, the next
		// spawn attempt is pulled forward.
		total_enemies -= 1;
		
		total_enemies = Mathf.Abs(total_enemies);
		
		if(enemy_spawned == 0) next_enemy_time = current_time + 1.5f; 
	}
	
	public void TracePlayerShip(int trace_level, Vector3 trace_origin) 
	{
		trace_started = 1;
		
		tracers_enabled = 1;
		
		last_tracer_origin = trace_origin;
		
		// Trace level 0 queues an X and a Y tracer at the origin, each appearing after
		// enemy_interval. Level 1 clears the tracers and sends the fighter pair from
		// SpawnSpecialWave(6).
		switch (trace_level)
		{
			case 0:
			
				StartCoroutine(SpawnTracer("X", last_tracer_origin));

				StartCoroutine(SpawnTracer("Y", last_tracer_origin));
				
			break;
		
			case 1:
			
				KillTracers();
				
				tracers_enabled = 0;
				
				StartCoroutine(SpawnSpecialWave(6));
		
			break;
			
		}
	}

	public IEnumerator SpawnTracer(object tracer_type, Vector3 spawn_position) 
	{
			// The cap and the enabled flag are checked before the wait, and the tracer is counted
			// when it is created. Only "X", "Y" and "2" spawn anything.
			if((total_tracers <= 2) && (tracers_enabled == 1))
			{
				switch (tracer_type as string)
				{
					case "X":
			
					yield return new WaitForSeconds (enemy_interval);
			
					newSpawn = Instantiate(Enemy_Tracer_1X, 
							spawn_position, Quaternion.identity) as GameObject;
			
					total_tracers += 1;
					break;
			
					case "Y":
						
						yield return new WaitForSeconds (enemy_interval);
						
						newSpawn = Instantiate(Enemy_Tracer_1Y, 
							spawn_position, Quaternion.identity) as GameObject;
						
						total_tracers += 1;
					break;
			
					case "2":
					
						yield return new WaitForSeconds (enemy_interval);
						
						newSpawn = Instantiate(Enemy_Tracer_2, 
						spawn_position, Quaternion.identity) as GameObject;
						
						total_tracers += 1;
					break;
				}
			}
	}
	
	public IEnumerator RespawnTracerX(Vector3 spawn_position) 
	{
		// The check comes after the wait, so KillTracers or CancelTracerRespawn during the delay
		// stops the respawn.
		yield return new WaitForSeconds (enemy_interval);
			
		if((total_tracers <= 2) && (tracers_enabled == 1))
		{
			newSpawn = Instantiate(Enemy_Tracer_1X, 
					spawn_position, Quaternion.identity) as GameObject;
			
			total_tracers += 1;
		}
	}
	
	public IEnumerator RespawnTracerY(Vector3 spawn_position) 
	{
		yield return new WaitForSeconds (enemy_interval);
		
		if((total_tracers <= 2) && (tracers_enabled == 1))
		{
			newSpawn = Instantiate(Enemy_Tracer_1Y, 
				spawn_position, Quaternion.identity) as GameObject;
						
			total_tracers += 1;
		}
	}
	
	public IEnumerator RespawnTracer2(Vector3 spawn_position) 
	{
		yield return new WaitForSeconds (enemy_interval);
		
		if((total_tracers <= 2) && (tracers_enabled == 1))
		{
			newSpawn = Instantiate(Enemy_Tracer_2, 
				spawn_position, Quaternion.identity) as GameObject;
						
			total_tracers += 1;
		}
	}
	
	public void RespawnTracer(object tracer_type, Vector3 spawn_position) 
	{
		// Removes the dead tracer from the count and re-enables tracers before queuing its
		// replacement of the same type.
		total_tracers -= 1;
		
		tracers_enabled = 1;
		
		switch (tracer_type as string)
		{
			case "X":
				
				StartCoroutine(RespawnTracerX(spawn_position));
			
			break;
			
			case "Y":
				
				StartCoroutine(RespawnTracerY(spawn_position));
			
			break;
			
			case "2":
			
				StartCoroutine(RespawnTracer2(spawn_position));
			
			break;
		}
	}
	
	public void CancelTracerRespawn()
	{
		tracers_enabled = 0;
	}
	
	public void KillEnemyShips() 
	{
		
		// Despawns each enemy group through the entity manager and zeroes the matching counter, so
		// the spawn caps start again from zero.
		Entity_Manager.GetInstance().DespawnGroup("enemy");
		
		total_enemies = 0;
		
		Entity_Manager.GetInstance().DespawnGroup("enemy_swarm");
		
		swarm_active = 0;
		
		Entity_Manager.GetInstance().DespawnGroup("enemy_fighter");
		
		total_fighters = 0;
	}
	
	public void KillTracers()
	{
		// Destroys every object tagged tracer and turns tracers off, so a pending respawn
		// coroutine finds tracers_enabled at 0 and spawns nothing.
		tracers = GameObject.FindGameObjectsWithTag("tracer");
	
		for (int i = 0; i < tracers.Length; i++) Destroy (tracers[i]);
		
		total_tracers = 0;
		
		tracers_enabled = 0;
	}
	
	public void KillEverything() 
	{
		KillEnemyShips();
		
		KillTracers();
		
	}
	//	///////////////////////	
	//	///	MAIN FUNCTION ///
	//	/////////////////////////
	
	public void Main() 
	{
		// Resets both waypoint arrays to 20 empty slots and marks all six tutorials as not yet
		// shown.
		Waypoint_Locations = new Vector3[20];
		
		Waypoint_Indicators = new GameObject[20];
		
		tutorials_shown[0]		= false;
		tutorials_shown[1]		= false;
		tutorials_shown[2]		= false;
		tutorials_shown[3]		= false;
		tutorials_shown[4]		= false;
		tutorials_shown[5]		= false;
	}
	
}
