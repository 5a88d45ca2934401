/*
 * Chases the player's ship along a single axis and reacts to contact. OnEnable turns off
 * collisions with other enemies, enemy defenses and walls, and scales score and speed from
 * GameEngine settings. Update then samples the ship's offset every few frames and steps toward it
 * on x or y while pinning z to hover_depth. Touching the ship hands control to GameEngine's tracer
 * routines and removes this object. A bullet hit scores the kill, drops a pickup and asks
 * GameEngine to respawn a tracer of the same axis.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Tracer : MonoBehaviour
{
	public GameObject enemy_explosion;
	public GameObject Enemy_Pickup;
	
	public int hover_depth;
	/// <summary>
	/// Only the exact value "x" moves along x; every other value, including "X", moves along y.
	/// </summary>
	public string trace_direction = "x";
	
	// protected vars
	float points = 25f;
	float attack_speed = 3f;
	
	private Transform enemyTransform;
	private Transform target;
	
	// Game Objects
	private GameObject Enemy_Tracer_1X;
	private GameObject Enemy_Tracer_1Y;
	
	
	// New Game Objects
	GameObject newExplosion;
	GameObject newPickup;
	GameObject newGhost;
	
	// internal vars
	int exploding;
	int tracer_started;
	Vector3 move_vector;
	/// <summary>
	/// Counts frames since move_vector was last sampled; OnEnable does not reset it.
	/// </summary>
	int update_counter;
	
	//GameEngine variables
	public static GameEngine global = GameEngine.instance;// Now you can access any property of GameEngine
	
	public virtual void OnEnable()
	{
		// Init
		exploding = 0;
		enemyTransform = transform;
		
		GameObject[] obs_enemies = GameObject.FindGameObjectsWithTag("enemy");
		foreach(GameObject enemy in obs_enemies)
		{
			if(enemy.collider) Physics.IgnoreCollision(collider, enemy.collider);
		}
		
		GameObject[] obs_enemydefs = GameObject.FindGameObjectsWithTag("enemy_defense");
		foreach(GameObject mine in obs_enemydefs) Physics.IgnoreCollision(collider, mine.collider);
		
		GameObject[] obs_walls = GameObject.FindGameObjectsWithTag ("wall");
		foreach(GameObject wall in obs_walls) Physics.IgnoreCollision(collider, wall.collider);
		
		GameObject[] obs_arena_walls = GameObject.FindGameObjectsWithTag ("arena_wall");
		foreach(GameObject wall in obs_arena_walls) Physics.IgnoreCollision(collider, wall.collider);
		
		points = 25f;
		points *= GameEngine.points_modifier; // rare enemies are worth more
		
		attack_speed = GameEngine.attack_speed_Tr2;
		attack_speed *= GameEngine.difficulty_modifier;
		
	}
	
	public virtual void Update()
	{

		if(GameEngine.player_ship_alive != 0 && GameEngine.shipTransform)
		{
			target = GameEngine.shipTransform;
			
			// The offset is resampled every fifth frame, so move_vector starts at zero and the
			// tracer stays still until the counter first reaches 5.
			if(update_counter == 5)
			{
				move_vector = target.position - enemyTransform.position;	
				update_counter = 0;
			}
			update_counter++;
			
			
			if(trace_direction == "x")
			{

				// The step is proportional to the stored distance: an x offset of 10 with
				// attack_speed 3 and a 0.02 s frame moves 0.6 units.
				enemyTransform.position += new Vector3(move_vector.x * (attack_speed * Time.deltaTime),0, 0);
			}
			else
			{

				enemyTransform.position += new Vector3(0, move_vector.y * (attack_speed * Time.deltaTime), 0);
			}
			
			// Adding hover_depth minus the current z sets z to exactly hover_depth.
			enemyTransform.position = enemyTransform.position + new Vector3(0,0,(hover_depth - enemyTransform.position.z));
		}

	}
	
	
	//This function is called when the object hits another.
	public virtual void OnTriggerEnter(Collider collision)
	{

		// tracer_started keeps repeated trigger events with the ship from running the hand-off
		// twice before Destroy takes effect.
		if((collision.tag == "player_ship") && (tracer_started == 0))
		{
			tracer_started = 1;
			newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			// Tracer playerShip
			GameEngine.instance.TracePlayerShip(1,Vector3.zero);
			
			// Kill other Tracers
			GameEngine.instance.KillTracers();

			// Destroy (self)
			if(gameObject) Destroy(gameObject);
		}
			
		if(collision.tag == "bullet" && exploding == 0)
		{
			exploding = 1;
			GameEngine.instance.TrackPlayerHit(); // track hit
			GameEngine.instance.TrackPlayerKill(); // track kill
			GameEngine.instance.DestroyEnemyShip((int)points,enemyTransform); // Adjust Player Profile
			
			// instantiate explosion
			newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			Hypnotic.trance.VideoStatic();			
			
			// spawn pickup
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0,-1,0)), Quaternion.identity);
				
			// Respawn Tracer 
			if(gameObject.name == "Enemy_Tracer_X(Clone)")
			{
				// Only an object named exactly Enemy_Tracer_X(Clone) respawns as X; every other
				// name falls to the Y branch.
				GameEngine.instance.RespawnTracer("X",GameEngine.last_tracer_origin);
			}
			else
			{
				GameEngine.instance.RespawnTracer("Y",GameEngine.last_tracer_origin);
			}

			// Unlock Achievement 11 -- 1st Tracer Kill
			if((Player_Profile.instance) && (Player_Profile.instance.CheckAchievement(11) == 0))
			{
				
				// Runs only while Player_Profile.instance exists and CheckAchievement(11) returns
				// 0.
				Player_Profile.instance.UnlockAchievement(11);
				Audio_Ship_Nav.instance.StartCoroutine( Audio_Ship_Nav.instance.VoiceOver("voice_over_10"));
			}
		
			//Destroy ship
			Destroy(gameObject);			
			
		}		
		
	}//ontriggerenter
	
} // class
