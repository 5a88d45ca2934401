/*
 * Drives a pulsing, drifting enemy that splits into children when shot. OnEnable scales score and
 * drift speed, shows a spawn marker and parks the object at z -50. After spawn_interval, Update
 * calls Activate, which gives it a random rigidbody drift; from then on Update pins z to
 * hover_depth and pulses its scale with the audio heartbeat. LateUpdate checks every 5 seconds and
 * self-destructs it when the ship is 25 or more units away. A bullet collision or Explode scores
 * it, spawns children and a pickup and despawns it; exploding stops a second path from repeating
 * this.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Trapazoid : MonoBehaviour
{
	public GameObject enemy_explosion;
	public GameObject enemy_explosion_2;
	public GameObject Blast_Radius;
	public GameObject Enemy_Debris;
	public GameObject Enemy_Pickup;
	public GameObject Spawn_Marker;
	public GameObject Child;
	
	public int num_debris = 1;
	public int hover_depth;
	public int rotation_speed = 30;
	public string accent_color = "pink"; // default
	
	// private vars
	float points = 10f;
	float drift_speed = 0.1f;
	public int num_children = 4;
	
	private Transform enemyTransform;
	private Vector3 enemyScale;
	
	// New Game Objects
	GameObject newDebris;
	Vector3 debris_position;
	GameObject newExplosion;
	GameObject newPickup;
	GameObject newSpawnMarker;
	GameObject newChild;
	
	// internal vars
	int exploding;
	
	float blast_force = 10f;
	float blast_radius = 5f;
	float speed_x;
	float speed_y;
	/// <summary>
	/// 0 while parked after OnEnable, 1 once Activate has run; it gates pulsing, the z pin and the
	/// range check.
	/// </summary>
	int enemy_active;
	
	float spawn_time;
	float spawn_interval = 0.5f; // delay for how long before object activates
	float next_update;
	float _dist;
	
	//GameEngine variables
	public static GameEngine global = GameEngine.instance;// Now you can access any property of GameEngine
	
	public virtual void OnEnable()
	{
		// Init
		exploding = 0;
		enemy_active = 0;
		points = 10f;
		points *= GameEngine.points_modifier; // rare enemies are worth more
		
		drift_speed = GameEngine.drift_speed_T;
		drift_speed *= GameEngine.difficulty_modifier;


		enemyTransform = transform;
		// The scale is captured only on the first enable, so an object despawned while enlarged by
		// the pulse does not keep 1.325 times the size as its base.
		if(enemyScale == Vector3.zero) enemyScale = enemyTransform.localScale;
		
		// Spawn Marker
		newSpawnMarker = (GameObject)Instantiate(Spawn_Marker, enemyTransform.position, Quaternion.identity);
		
		// Stash Enemy offscreen
		float z0 = -50;
		// z stays at -50 until activation, since the hover_depth pin in Update runs only while
		// active.
		enemyTransform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y, z0);

		spawn_time = Time.time + spawn_interval;// delay
		next_update = Time.time + 5f;
		
	}
	public virtual void Update()
	{

		if((enemy_active == 0) && (Time.time >= spawn_time)) 
		{
			Activate();
		}
		if(enemy_active == 1)
		{
			// While the heartbeat time has passed, scale is 1.325 times enemyScale. It falls back to
			// enemyScale once next_heartbeat moves ahead.
			if (Time.time >= AudioController.next_heartbeat)
			{
				enemyTransform.localScale = enemyScale * 1.325f;
				// Rotation by rotation_speed degrees per axis happens only on frames where the
				// pulse is on and is not scaled by Time.deltaTime.
				enemyTransform.Rotate(rotation_speed,rotation_speed,rotation_speed);
			}
			else
			{
				enemyTransform.localScale = enemyScale;
			}
			
			// Z
			enemyTransform.position = enemyTransform.position + new Vector3(0,0,(hover_depth - enemyTransform.position.z));
		}
		
		
	}
	
	public virtual void LateUpdate()
	{
		// Timer
		if(Time.time >= next_update)
		{
			// The timer is re-armed whether or not the check below runs, so the distance test
			// happens at most once every 5 seconds.
			next_update = Time.time + 5f; // 5 Seconds

			if(enemy_active == 1 && GameEngine.player_ship_alive != 0 && GameEngine.shipTransform)
			{
				Transform target = GameEngine.shipTransform;
				
				_dist = Vector3.Distance(enemyTransform.position, target.position);
				
				if(_dist >= 25) 
				{
					SelfDestruct();
				}
			}
		}
	}
	
	public virtual void Activate()
	{
		// Activate object
		GameObject[] obs_tracers = GameObject.FindGameObjectsWithTag("tracer");
		foreach(GameObject tracer in obs_tracers) Physics.IgnoreCollision(collider, tracer.collider);
		
		// set random drift
		speed_x = Random.Range(drift_speed / 2, drift_speed); // prevents speed zero
		speed_y = Random.Range(drift_speed / 2, drift_speed); // speed_x;
		// Integer Random.Range(0,2) returns 0 or 1, so each axis flips sign with even odds.
		if(Random.Range(0,2) == 0) speed_x *= -1;
		if(Random.Range(0,2) == 0) speed_y *= -1;
		
		// The rolled speed is multiplied by drift_speed again, so each axis velocity lies between
		// drift_speed²/2 and drift_speed²: drift_speed 0.1 rolls 0.05 to 0.1 and gives 0.005 to
		// 0.01.
		rigidbody.velocity = new Vector3((speed_x * drift_speed), rigidbody.velocity.y, rigidbody.velocity.z);
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, (speed_y * drift_speed), rigidbody.velocity.z);
		
		enemy_active = 1;
	}
	
	public virtual void SelfDestruct()
	{
		// instantiate explosion
		newExplosion = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
		
		// Uses RemoveEnemyShip rather than DestroyEnemyShip, so no points are passed for a
		// drift-away.
		GameEngine.instance.RemoveEnemyShip();
		Entity_Manager.GetInstance().Despawn(gameObject);
		

	}
	
	public virtual void Explode()
	{
				
		// kill enemy and bonus
		if((exploding == 0) && enemyTransform)
		{
			// Set before any spawning, so a repeat call from another blast or collision finds
			// exploding at 1 and does nothing.
			exploding = 1;
			GameEngine.instance.TrackPlayerKill(); // track kill
			
			// spawn explsion
			newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion_2, enemyTransform.position, Quaternion.identity);
			
			// Destroy
			GameEngine.instance.DestroyEnemyShip((int)points,enemyTransform); // Adjust Player Profile
			
			
			// Spawn Children
			for(int i=0; i < num_children; i++)
			{
				// Integer Random.Range excludes its maximum, so each child lands at whole-unit
				// offsets from -5 to 4 on x and y.
				Vector3 spawnPos = enemyTransform.position + new Vector3(Random.Range(-5,5), Random.Range(-5,5), 0);
				newChild = Entity_Manager.GetInstance().Spawn(Child, spawnPos, Quaternion.identity);
			}
			
			// Spawn Pickup
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0,-1,0)), Quaternion.identity);

			
			Entity_Manager.GetInstance().Despawn(gameObject);
			
		}
	} // end explode
	
	//This function is called when the object hits another.
	public virtual void OnTriggerEnter(Collider collision)
	{
		
		// A ship hit counts only while hit_points is above 1; it costs a shield and scores the
		// kill but spawns no children or pickup.
		if((collision.tag == "player_ship") && (Ship_Controller.hit_points > 1) && exploding == 0)
		{
			exploding = 1;
			Ship_Controller.instance.Shield_Hit();
			GameEngine.instance.TrackPlayerHit(); // track hit
			GameEngine.instance.TrackPlayerKill(); // track kill
			GameEngine.instance.DestroyEnemyShip((int)points,enemyTransform); // Adjust Player Profile
			
			// instantiate explosion
			newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			newExplosion = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
			
			// Raving Shake
			Hypnotic.trance.RaveHit_Pink();
			
			// Despawn ship
			Entity_Manager.GetInstance().Despawn(gameObject);
			
		}
		
	}//ontriggerenter
	
	public virtual void OnCollisionEnter(Collision collision)
	{
	
		if(collision.collider.tag == "bullet" && exploding == 0)
		{
			exploding = 1;
			GameEngine.instance.TrackPlayerHit(); // track hit
			GameEngine.instance.TrackPlayerKill(); // track kill
			GameEngine.instance.DestroyEnemyShip((int)points,enemyTransform); // Adjust Player Profile
			
			// instantiate explosion
			newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			newExplosion = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
			
			// explode nearby meteors		
			Collider[] blastcolliders = Physics.OverlapSphere(enemyTransform.position, blast_radius);
			// Everything within blast_radius 5 is gathered, and each enemy or enemy_fighter other
			// than this object that carries an ExplodeInvoker has Explode called on it.
			foreach(Collider blastBoom in blastcolliders)
			{
				if((blastBoom.gameObject != gameObject) && (blastBoom.tag == "enemy" || (blastBoom.tag == "enemy_fighter" && blastBoom.gameObject != gameObject)))
				{
					// Check if the body's active
					if(blastBoom.gameObject != gameObject || blastBoom.tag == "debris")
					{
						if(blastBoom.gameObject.GetComponent<ExplodeInvoker>() != null)
						{
							 blastBoom.gameObject.GetComponent<ExplodeInvoker>().Explode();
						}
					}
				}
			}
			
			// Spawn Children
			for(int i=0; i < num_children; i++)
			{
				Vector3 spawnPos = enemyTransform.position + new Vector3(Random.Range(-5,5), Random.Range(-5,5), 0);
				newChild = Entity_Manager.GetInstance().Spawn(Child, spawnPos, Quaternion.identity);
			}
			
			// Raving Shake
			Hypnotic.trance.RaveHit_Pink();
			
			// Spawn Pickup
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0,-1,0)), Quaternion.identity);
			
			// Despawned through Entity_Manager rather than destroyed; OnEnable resets exploding
			// and enemy_active when the object is enabled again.
			Entity_Manager.GetInstance().Despawn(gameObject);
			
		}
		
	}//OnCollisionEnter
	
} // class
