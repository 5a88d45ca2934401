/*
 * Runs one pooled asteroid enemy. OnEnable resets its state and gives it a random diagonal drift.
 * Update pulses its scale on the audio heartbeat, spins it and pins it to its hover depth. Explode
 * or a bullet collision runs the death sequence, which reports to GameEngine, spawns effects and a
 * pickup, creates num_children copies of Child, flashes an accent colour and returns the object to
 * Entity_Manager. The exploding flag is shared by both death paths and cleared on enable, so each
 * life dies only once.
 */
using System;
using UnityEngine;

public class Enemy_AI_Asteroid : MonoBehaviour
{
	public GameObject enemy_explosion;
	public GameObject enemy_explosion_2;
	public GameObject Blast_Radius;
	public GameObject Enemy_Debris;
	public GameObject Enemy_Pickup;
	public GameObject Child;
	public int num_debris = 1;
	public int hover_depth;
	float drift_speed = 0.1f;
	public int rotation_speed = 30;
	public string accent_color = "pink";
	int points = 10;
	public int num_children;
	public int hit_points = 5;
	public static GameEngine global = GameEngine.instance;
	Transform enemyTransform;
	Vector3 enemyScale;
	GameObject newDebris;
	Vector3 debris_position;
	GameObject newExplosion;
	GameObject newPickup;
	GameObject newGhost;
	GameObject newChild;
	/// <summary>
	/// Set to 1 by whichever death path runs first; both paths check it.
	/// </summary>
	int exploding = 0;
	float speed_x;
	float speed_y;

	public void OnEnable () {

		exploding = 0;

		enemyTransform = transform;

		// Captured only once, so a later enable while Update has the asteroid at 1.5 times size
		// keeps the original rest scale.
		if(enemyScale == Vector3.zero)
			enemyScale = enemyTransform.localScale;

		// Only tracer objects that exist at enable time are excluded from collisions.
		GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
		foreach(GameObject tracer in tracers) Physics.IgnoreCollision(collider, tracer.collider);

		// Reset before multiplying, so a re-enabled pooled asteroid does not compound the
		// modifiers.
		points = 10;
		// The cast truncates: a modifier of 1.25 gives 12 points.
		points = (int)(GameEngine.points_modifier * points);

		drift_speed = 0.1f;
		if(num_children == 3)
			drift_speed = GameEngine.drift_speed_A;

		drift_speed *= GameEngine.difficulty_modifier;

		// Each axis gets between half and all of drift_speed. Range(0,2) on ints returns 0 or 1,
		// so each sign flips with even chance.
		speed_x = UnityEngine.Random.Range(drift_speed / 2, drift_speed);
		speed_y = UnityEngine.Random.Range(drift_speed / 2, drift_speed);
		if(UnityEngine.Random.Range(0,2) == 0) speed_x *= -1;
		if(UnityEngine.Random.Range(0,2) == 0) speed_y *= -1;
		Vector3 velocity = rigidbody.velocity;
		// The axis speed is multiplied by drift_speed again: with drift_speed 0.1 and a 0.08 roll,
		// velocity.x is 0.008. Writing each axis back separately leaves z unchanged.
		velocity.x = speed_x*drift_speed;
		rigidbody.velocity = velocity;
		velocity = rigidbody.velocity;
		velocity.y = speed_y*drift_speed;
		rigidbody.velocity = velocity;

	}

	public void Update () {
		// At or past the next heartbeat the asteroid shows 1.5 times its rest scale, until the beat
		// time moves ahead and the rest scale is restored.
		if(Time.time >= AudioController.next_heartbeat)
			enemyTransform.localScale = enemyScale * 1.5f;
		else
			enemyTransform.localScale = enemyScale;
		// Spins about z at rotation_speed degrees per second, then forces z to hover_depth each
		// frame, undoing any z movement.
		enemyTransform.Rotate(new Vector3(0,0,1),rotation_speed*Time.deltaTime);
		Vector3 position = enemyTransform.position;
		position.z = hover_depth;
		enemyTransform.position = position;
	}

	

	/// <summary>
	/// Death without a bullet counts a kill but not a hit, spawns the second explosion through the
	/// pool and creates no blast radius.
	/// </summary>
	public void Explode() {
		if(exploding == 0) {
			exploding = 1;
			
			GameEngine.instance.TrackPlayerKill();

			newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion_2,enemyTransform.position, Quaternion.identity);
			
			GameEngine.instance.DestroyEnemyShip(points,enemyTransform);


			Vector3 child_position;
			for (int i = 0; i < num_children; i++) {
				// Integer Range gives offsets from -2 to 1 on x and y. Children are instantiated,
				// not pooled.
				child_position = enemyTransform.position + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), 0);
				newChild = (GameObject)Instantiate(Child, child_position, Quaternion.identity);
			}
			

			// Any other accent_color flashes nothing.
			switch(accent_color) {
				case "pink":
					Hypnotic.trance.RaveHit_Pink();
					break;
				case "yellow":
					Hypnotic.trance.RaveHit_Yellow();
					break;
				case "blue":
					Hypnotic.trance.RaveHit_Blue();
					break;
				case "red":
					Hypnotic.trance.RaveHit_Red();
					break;

			}
			// The pickup appears one unit below. Despawning comes last, after every step that
			// reads this object's position.
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup,enemyTransform.position + new Vector3(0,-1,0), Quaternion.identity);
			Entity_Manager.GetInstance().Despawn(gameObject);

			
		}
		
	}
	
	public void OnCollisionEnter(Collision collision) {
		if(collision.collider.tag ==  "bullet" && exploding == 0) {
			exploding = 1;		
			GameEngine.instance.TrackPlayerHit();
			GameEngine.instance.TrackPlayerKill();

			GameEngine.instance.DestroyEnemyShip(points,enemyTransform);
			// Bullet deaths instantiate the first explosion prefab and a Blast_Radius object
			// directly.
			newExplosion = (GameObject)Instantiate(enemy_explosion,enemyTransform.position, Quaternion.identity);
			
			newExplosion = (GameObject)Instantiate(Blast_Radius,enemyTransform.position, Quaternion.identity);

			Vector3 child_position;
			for (int i = 0; i < num_children; i++) {
				child_position = enemyTransform.position + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), 0);
				newChild = (GameObject)Instantiate(Child, child_position, Quaternion.identity);
			}
			

			switch(accent_color) {
				case "pink":
					Hypnotic.trance.RaveHit_Pink();
					break;
				case "yellow":
					Hypnotic.trance.RaveHit_Yellow();
					break;
				case "blue":
					Hypnotic.trance.RaveHit_Blue();
					break;
				case "red":
					Hypnotic.trance.RaveHit_Red();
					break;
					
			}
		newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position + new Vector3(0,-1,0), Quaternion.identity);
		Entity_Manager.GetInstance().Despawn(gameObject);

		}
	}
	
	
}
