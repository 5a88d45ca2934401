/*
 * Moves a pooled tracer enemy toward the player ship along one axis at a time and passes through
 * other enemies, defenses, orbs and walls. Update picks a new axis every two seconds and eases the
 * position toward the ship on that axis. Touching the ship clears the other tracers and starts a
 * ship trace, while being shot destroys this tracer and queues a replacement through GameEngine.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Smart_Tracer : MonoBehaviour {

private Transform enemyTransform;
private Transform target;

public GameObject enemy_explosion;
public GameObject Enemy_Pickup;

private float points = 10;

public int hover_depth;
private float attack_speed = 0.025f;

private Vector3 target_position;
private GameObject Enemy_Tracer_2;
private GameObject newPickup;
private float interval = 2;
private float start_time;
private int new_direction;
private int exploding = 0;
private int tracer_started = 0;
private int vfx_level;

public static GameEngine global = GameEngine.instance;
		
public void OnEnable() {

	exploding = 0;
	tracer_started = 0;
	enemyTransform = transform;
	
	GameObject[] obstacles;
 	obstacles = GameObject.FindGameObjectsWithTag("enemy");
    foreach (GameObject enemy in obstacles) { 
    	// Every object found with these tags at enable time stops colliding with this tracer.
    	if (enemy.collider) { Physics.IgnoreCollision(collider, enemy.collider); }
	}
	obstacles = GameObject.FindGameObjectsWithTag("enemy_defense");
    foreach (GameObject defense in obstacles) { Physics.IgnoreCollision(collider, defense.collider); }
	obstacles = GameObject.FindGameObjectsWithTag("gravity_orb");
    foreach (GameObject orb in obstacles) { Physics.IgnoreCollision(collider, orb.collider); }
	obstacles = GameObject.FindGameObjectsWithTag("wall");
    foreach (GameObject wall in obstacles) { Physics.IgnoreCollision(collider, wall.collider); }
    obstacles = GameObject.FindGameObjectsWithTag("arena_wall");
    foreach (GameObject wall in obstacles) { Physics.IgnoreCollision(collider, wall.collider); }

    start_time = Time.time;   
   	
   	points = 10;
	points *= GameEngine.points_modifier;
	
	attack_speed = GameEngine.attack_speed_Tr1;
	attack_speed *= GameEngine.difficulty_modifier;
	
	vfx_level = GameEngine.vfx_level;
	
}

public void Update() {

	if (Time.time >= start_time + interval) {
		start_time = Time.time;
		// The int draw gives 0 to 9; values 0 to 5 (six of ten) move along x and 6 to 9 along y.
		new_direction = Random.Range(0,10);
	}
	
	if (GameEngine.player_ship_alive != 0 && GameEngine.shipTransform) {
	
		target = GameEngine.shipTransform;
		if (new_direction <= 5) {
			// Lerp moves a share of the remaining gap each frame, so the tracer slows as it nears
			// the ship: t = 2 × 0.016 = 0.032 carries x from 0 toward 10 by 0.32. Mathf.Lerp
			// clamps t to 1, so a large step lands on the target.
			var new_move_positionx = Mathf.Lerp(enemyTransform.position.x, target.position.x, attack_speed*Time.deltaTime);
			var newPosx = enemyTransform.position;
			newPosx.x = new_move_positionx;
			enemyTransform.position = newPosx;
		} else {
			var new_move_positiony = Mathf.Lerp(enemyTransform.position.y, target.position.y, attack_speed*Time.deltaTime);
			var newPosy = enemyTransform.position;
			newPosy.y = new_move_positiony;
			enemyTransform.position = newPosy;
		}
		var newPosq = enemyTransform.position;
		newPosq.z = hover_depth;
		enemyTransform.position = newPosq;

	}
	
}
public void OnTriggerEnter (Collider collision) {
	
	// tracer_started is reset in OnEnable, so a pooled tracer can start a trace again in its next
	// life.
	if (collision.tag == "player_ship" && tracer_started == 0) {
		tracer_started = 1;
		Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
		GameObject[] tracers;
 		tracers = GameObject.FindGameObjectsWithTag("tracer");
    	foreach (GameObject tracer in tracers) {
    		// Every other tracer is despawned, but this one stays alive and is blocked from
    		// tracing again by tracer_started.
    		if (tracer != gameObject) Entity_Manager.GetInstance().Despawn(tracer);
		}
		GameEngine.instance.TracePlayerShip(2, Vector3.zero);
	}
	
	if (collision.tag == "bullet" && exploding == 0) {
	
		exploding = 1;
		GameEngine.instance.TrackPlayerHit();
		GameEngine.instance.TrackPlayerKill();
		GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
		Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
		// The coroutine runs on GameEngine because Unity stops coroutines on a disabled object,
		// and this tracer is despawned below.
		GameEngine.instance.StartCoroutine(GameEngine.instance.SpawnTracer("2", Vector3.zero));
		Hypnotic.trance.VideoStatic();
		
		newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0f,-1f,0f), Quaternion.identity);

		// Shooting a tracer unlocks achievement 11 and plays its voice-over only the first time,
		// when CheckAchievement returns 0.
		if (Player_Profile.instance && Player_Profile.instance.CheckAchievement(11) == 0) {
			Player_Profile.instance.UnlockAchievement(11);
			Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_10"));
		}
		
		Entity_Manager.GetInstance().Despawn(gameObject);

	}

	
}
}
