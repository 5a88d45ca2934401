/*
 * Drives a pooled enemy that spawns at a marker, homes on the player ship and slows game time each
 * time a bullet hits it. OnEnable resets per-life state and parks the object at z = -50. Update
 * activates it after spawn_interval, speeds it up over time and pulses its scale, while LateUpdate
 * spins and moves it. Each destruction path checks and sets the shared exploding flag, so only the
 * first one to run reports the kill, spawns a pickup and despawns the object.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Hypercube : MonoBehaviour {
public GameObject enemy_hit;
public GameObject enemy_explosion;
public GameObject Blast_Radius;
public GameObject Enemy_Debris;
public GameObject Enemy_Pickup;
public GameObject Spawn_Marker;

public int num_debris = 1;

public int hover_depth;
private float attack_speed = 0.1f;

private float points = 50;

private Transform enemyTransform;
private Vector3 enemyScale;

private GameObject newDebris;
private Vector3 debris_position;
private GameObject newExplosion;
private GameObject newPickup;
private GameObject newSpawnMarker;
private int exploding = 0;
private float blast_force = 10;
private float blast_radius = 5;
private int enemy_active = 0;
private float spawn_time = 0;
private float spawn_interval = 1;
private float next_update = 0;
private int hit_points = 5;
private int hit_timer_active = 0;
private float hit_timeout = 0;
private float rotation_speed;
private Vector3 move_vector;
private int update_counter = 0;

public static GameEngine global = GameEngine.instance;

public void OnEnable() {

	exploding = 0;
	enemy_active = 0;
	
	points = 50;
	// Score for this life, e.g. 50 with a points_modifier of 2 gives 100; it goes to AwardPoints
	// on every bullet hit and to DestroyEnemyShip on destruction.
	points *= GameEngine.points_modifier;

	attack_speed = GameEngine.attack_speed_C * 1.25f;
	attack_speed *= GameEngine.difficulty_modifier;

	enemyTransform = transform;
	// Captured only once, because Update sets localScale to 1.5 times this value; re-reading it on
	// a later enable could pick up the enlarged scale and make it permanent.
	if (enemyScale == Vector3.zero) { enemyScale = enemyTransform.localScale; }
	newSpawnMarker = (GameObject)Instantiate(Spawn_Marker, enemyTransform.position, Quaternion.identity);
	int spawn_depth = -50;
	// Parks the enemy at z = -50 until activation, after which Update and LateUpdate force it to
	// hover_depth every frame.
	enemyTransform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y, spawn_depth);
	
	spawn_time = Time.time + spawn_interval;
	// The first speed-up comes 14 seconds after enabling and then every 7 seconds, so after two
	// boosts attack_speed is 1.125 × 1.125 ≈ 1.27 times its start value.
	next_update = Time.time + 14;
	
	renderer.enabled = true;
	
	hit_points = 5;
	rotation_speed = Random.Range(100, 200);
	// Random.Range with ints excludes the upper bound, so this draws 1 to 99, and 50 of those 99
	// values flip the spin to counter-clockwise.
	int plus_or_minus = Random.Range(1, 100);
	if (plus_or_minus <= 50) { rotation_speed *= -1; }

}

public void Update() {

	if (enemy_active == 0 && Time.time >= spawn_time) { Activate(); }
	if (enemy_active == 1) {
		if (Time.time >= next_update) { 
			next_update = Time.time + 7f;
			attack_speed *= 1.125f;
		}
		// Scale is 1.5 times enemyScale while the heartbeat time has passed; the heartbeat having
		// moved on resets it to enemyScale.
		if (Time.time >= AudioController.next_heartbeat) { enemyTransform.localScale = enemyScale*1.5f; } else { enemyTransform.localScale = enemyScale; }
		enemyTransform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y, hover_depth);
	}
	// Hit slow motion ends 5 seconds after the latest bullet hit, in Time.time; that clock runs at
	// timeScale, so the wait takes longer in real time. The timeout is not applied while
	// GameEngine.slow_motion is set.
	if (hit_timer_active == 1 && Time.time >= hit_timeout && GameEngine.slow_motion == 0) { hit_timer_active = 0; GameEngine.game_speed = 1; Time.timeScale = 1; }

}

public void LateUpdate() {

	if (enemy_active == 1 && GameEngine.player_ship_alive != 0 && GameEngine.shipTransform) {
		
		Transform target = GameEngine.shipTransform;
		enemyTransform.Rotate(Vector3.forward * rotation_speed * Time.deltaTime);
		// The heading is refreshed only once every 5 frames, and the first refresh comes on the
		// sixth frame of a fresh counter, so the enemy steers with a short lag.
		if (update_counter == 5) {
			move_vector = target.position - enemyTransform.position;
			update_counter = 0;
		}
		update_counter++;
		// move_vector is not normalised, so the step grows with distance: at 10 units away with
		// attack_speed 0.5 the enemy closes at 5 units per second.
		enemyTransform.position = enemyTransform.position + move_vector * attack_speed * Time.deltaTime;
		
		enemyTransform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y, hover_depth);

	}

}

public void Activate() {

	GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
	// Activation makes physics ignore the tracers that exist at that moment; tracers created later
	// are not covered.
	foreach (GameObject tracer in tracers) { Physics.IgnoreCollision(collider, tracer.collider); }
	
	enemy_active = 1;

}

public void OnTriggerEnter (Collider collision) {

	// Ramming only counts while the ship has more than one hit point; the ship then takes a shield
	// hit and the enemy is destroyed as a kill.
	if (collision.tag == "player_ship" && Ship_Controller.hit_points > 1 && exploding == 0) {
		exploding = 1;
		Ship_Controller.instance.Shield_Hit();
		GameEngine.instance.TrackPlayerHit();
		GameEngine.instance.TrackPlayerKill();
		GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
		newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
		newExplosion = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
		Hypnotic.trance.RaveHit_Blue();
		// Game speed is reset to normal only when no global slow motion is running, so this hit's
		// slow motion ends early without cutting that mode short.
		if (GameEngine.slow_motion == 0 && Time.timeScale != 1) {
			GameEngine.game_speed = 1;
			Time.timeScale = 1;
		}
		AudioController.instance.TriggerTrackEvent("break");
		// The pickup appears one unit below the enemy's position.
		newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0f,-1f,0f), Quaternion.identity);
		Entity_Manager.GetInstance().Despawn(gameObject);
	}

}
/// <summary>
/// Destruction entry for outside callers: it creates no Blast_Radius and skips TrackPlayerHit, and
/// the enemyTransform check skips objects whose OnEnable has not run.
/// </summary>
public void Explode() {

	if (exploding == 0 && enemyTransform) {
		exploding = 1;
		GameEngine.instance.TrackPlayerKill();
		newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
		GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
		if (GameEngine.slow_motion == 0 && Time.timeScale != 1) {
			GameEngine.game_speed = 1;
			Time.timeScale = 1;
		}
		AudioController.instance.TriggerTrackEvent("break");
		newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0f,-1f,0f), Quaternion.identity);
		Entity_Manager.GetInstance().Despawn(gameObject);
	}

}

public void OnCollisionEnter (Collision collision) {
	
	if (collision.collider.tag == "bullet") {
		// Bullets first use up the 5 hit points, each hit scoring and slowing time; the sixth
		// bullet reaches the else branch and destroys the enemy.
		if (hit_points >= 1) {
			hit_points -= 1;
			GameEngine.instance.TrackPlayerHit();
			GameEngine.instance.PlayerMsg("HYP3RCUB3 / SLOW_MOTION");
			GameObject newHit = (GameObject)Instantiate(enemy_hit, enemyTransform.position, Quaternion.identity);
			Hypnotic.trance.RaveHit_Blue();
			GameEngine.instance.AwardPoints(points);
			// Each hit lowers game speed by 0.0625 within 0.5 to 1, so five hits from normal speed
			// give 0.6875 and the lower limit is never reached.
			GameEngine.game_speed -= 0.0625f;
			GameEngine.game_speed = Mathf.Clamp(GameEngine.game_speed, 0.5f, 1);
			Time.timeScale = GameEngine.game_speed;
			hit_timer_active = 1;
			// Each hit pushes the restore time 5 seconds later, so steady fire keeps the slowdown
			// going.
			hit_timeout = Time.time + 5f;
		}
		else if (exploding == 0) {
			exploding = 1;
			newExplosion = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			newExplosion = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
			GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
			GameEngine.instance.TrackPlayerHit();
			GameEngine.instance.TrackPlayerKill();
			Hypnotic.trance.RaveHit_Blue();
			if (GameEngine.slow_motion == 0 && Time.timeScale != 1) {
				GameEngine.game_speed = 1;
				Time.timeScale = 1;
			}
			AudioController.instance.TriggerTrackEvent("break");
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0f,-1f,0f), Quaternion.identity);
			Entity_Manager.GetInstance().Despawn(gameObject);
		}
	}

	// Destruction by touching the ship reports no hit or kill to GameEngine, unlike the other
	// paths.
	if (collision.collider.tag == "player_ship" && exploding == 0) {
		exploding = 1;
		newExplosion = (GameObject)Instantiate(enemy_explosion, transform.position, Quaternion.identity);
		newExplosion = (GameObject)Instantiate(Blast_Radius, transform.position, Quaternion.identity);
		GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
		Hypnotic.trance.RaveHit_Blue();
		if (GameEngine.slow_motion == 0 && Time.timeScale != 1) {
			GameEngine.game_speed = 1;
			Time.timeScale = 1;
		}
		AudioController.instance.TriggerTrackEvent("break");
		newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0f,-1f,0f), Quaternion.identity);
		Entity_Manager.GetInstance().Despawn(gameObject);
	}
}
}
