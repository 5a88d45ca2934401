/*
 * Runs a stationary turret that wakes while the player's ship is inside its trigger and fires at
 * it. OnEnable aims it at a fixed point and derives score, bullet speed and fire interval from
 * GameEngine. Trigger events set enemy_active; while it is set, FixedUpdate turns toward the ship,
 * plays a warning when Update has armed the sensor, and calls Fire at rate_of_fire intervals. A
 * bullet collision scores it through DestroyStaticEnemy, drops a pickup and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Turret : MonoBehaviour
{
		    // private vars
    private Transform enemyTransform;
    private Transform _target;

    // Amounts
    public int num_debris = 1;
    float points = 50f;
    
    public int hover_depth;
    
    public GameObject enemy_explosion;
    public GameObject Blast_Radius;
    public GameObject Enemy_Debris;
    public GameObject Enemy_Pickup;
    public GameObject bullet;
    
    private GameObject newPickup;
	GameObject newGhost;
    float blast_force = 10f;
    float blast_radius = 5f;
    int exploding;
	
	GameObject newBullet;
	float bullet_speed = 10;
	int bullet_count;
	float rate_of_fire = 0.5f;
	float nextFireTime;
	Vector3 bullet_offset;
	Quaternion bullet_rotation;
	Vector3 bullet_position;
	float bullet_x;
	float bullet_y;
	int num_bullets = 1;
	int enemy_active;
	
	float current_time;
	float warning_interval = 1f;
	int sensor_armed; // Sensor armed so it doesn't spam
	
	//GameEngine variables
	public static GameEngine global = GameEngine.instance;// Now you can access any property of GameEngine
	
	public virtual void OnEnable()
	{
		enemy_active = 0;
		enemyTransform = transform;	
		
		enemyTransform.LookAt(new Vector3(0,-75,0),new Vector3(0,0,1));
		
		// UpdateVars multiplies points by the modifier, but the two lines after it reset and
		// multiply again, so points ends as 50 times points_modifier.
		UpdateVars();
		points = 50f;
		points *= GameEngine.points_modifier; // rare enemies are worth more
		
		
	}
	public virtual void Update()
	{
		current_time = AudioController.current_time;
		// sensor_armed is 1 only on the frame when AudioController.current_time passes
		// warning_interval, which then moves 1.5 s ahead, so the voice warning plays about once
		// per 1.5 s.
		if(current_time >= warning_interval)
		{
			warning_interval = current_time + 1.5f;
			sensor_armed = 1;
		}
		else
		{
			sensor_armed = 0;
		}
			
	}
	
	//Update is called regularly
    public virtual void FixedUpdate ()
	{
		
		// Track player
		if(enemy_active == 1)
		{
			if(GameEngine.shipTransform && GameEngine.player_ship_alive == 1)
			{
				_target = GameEngine.shipTransform;		
				enemyTransform.LookAt(_target.position,new Vector3(0,0,1));
				if(sensor_armed == 1)
				{
						Audio_Ship_Nav.instance.StartCoroutine( Audio_Ship_Nav.instance.VoiceOver("voice_over_8")); // Speed Warning
				}

				
				// fire
				if(Time.time > nextFireTime && Ship_Controller.ship_active == 1)
				{
						// Starting one step back and adding rate_of_fire until past Time.time
						// fires as many shots as fit in the last step; with rate_of_fire 0.5 and a
						// 0.02 s step this is one shot, with the next due at Time.time + 0.48.
						nextFireTime = Time.time - Time.deltaTime;
						
						while(nextFireTime < Time.time )
						{
							Fire ();
							nextFireTime += rate_of_fire;
						}
				}					
			
			}//
			else
			{
				enemyTransform.LookAt(new Vector3(0,0,0),new Vector3(0,0,1));
			}
			
		} // enemy_active

    } //FixedUpdate
	
	public virtual void UpdateVars()
	{
		points *= GameEngine.points_modifier; // rare enemies are worth more
		
		bullet_speed = GameEngine.bullet_speed_T;
		// Bullet speed rises and the fire interval shrinks with level: at level 9 speed gains 3
		// and the interval drops by 0.09 s.
		bullet_speed += GameEngine.level / 3f;
		
		rate_of_fire = GameEngine.rate_of_fire_T;
		rate_of_fire -= (GameEngine.level * 0.01f);
	}

	public virtual void Fire()
	{
			// The bullet starts 2 units lower in z, then moves 1.5 units along the turret's facing
			// before a force of bullet_speed pushes it forward.
			bullet_offset = new Vector3(enemyTransform.position.x, enemyTransform.position.y,enemyTransform.position.z - 2);
			newBullet = (GameObject)Instantiate( bullet, bullet_offset, enemyTransform.rotation);
			newBullet.transform.Translate(0,0,1.5f,Space.Self);
			newBullet.rigidbody.AddRelativeForce(new Vector3(0,0,bullet_speed));
			
			Physics.IgnoreCollision(newBullet.collider, collider); // ignore colliders between self and new bullet (avoid collision with self)
			AudioController.instance.EnemyFireSFX();
	}
	
	public virtual void Explode()
	{

	} // end explode
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		// The trigger volume acts as the range sensor: entering or staying sets enemy_active, and
		// leaving clears it.
		if(collision.tag == "player_ship") enemy_active = 1;
	}
	public virtual void OnTriggerStay(Collider collision)
	{
		if(collision.tag == "player_ship") enemy_active = 1;
	}
	public virtual void OnTriggerExit(Collider collision)
	{
		if(collision.tag == "player_ship") enemy_active = 0;
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
	
		if(collision.collider.tag == "bullet" && exploding == 0)
		{
			exploding = 1;
			GameEngine.instance.TrackPlayerHit(); // track hit
			GameEngine.instance.TrackPlayerKill(); // track kill
			
			// instantiate explosion
			Instantiate (enemy_explosion, enemyTransform.position, Quaternion.identity);
			
			Instantiate (Blast_Radius, enemyTransform.position, Quaternion.identity);
			
			// Destroy_Static_Enemy
			GameEngine.instance.DestroyStaticEnemy((int)points);
			
			// Raving Color Correction
			Hypnotic.trance.RaveHit_Yellow();
			
			// spawn pickup prefab from entity manager
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0,-1,0)), Quaternion.identity);
			
			Destroy (gameObject); // not a sys managed obj
		}
		
	}//OnCollisionEnter
	
} // class
