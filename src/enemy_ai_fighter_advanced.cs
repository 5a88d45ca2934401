/*
 * An enemy fighter that, each LateUpdate while the player's ship is alive, eases toward the ship
 * and turns to face it, with its z pinned to hover_depth. It dies one of three ways: Explode,
 * called from outside (double points, no effects beyond one spawn); entering the player ship's
 * trigger, which hits the ship's shield; or a bullet collision, which also calls Explode on every
 * ExplodeInvoker found within blast_radius. The exploding flag lets only the first of these run
 * per enable, and OnEnable resets it. Spawns, despawns and scoring go through Entity_Manager and
 * GameEngine.
 */
using UnityEngine;

public class Enemy_AI_Fighter_Advanced : MonoBehaviour {

	[HideInInspector]
	public Transform enemyTransform;

	[HideInInspector]
	public Transform target;
	/// <summary>
	/// Lerp fraction per frame, replaced in OnEnable by GameEngine.attack_speed_AF times
	/// GameEngine.difficulty_modifier.
	/// </summary>
	float attack_speed = .025f;
	public int rotation_speed = 100;
	public GameObject enemy_explosion, enemy_explosion_2, Blast_Radius, Enemy_Debris, Enemy_Pickup;
	public int hover_depth, num_debris = 1;
	int points = 25;
	GameObject newPickup;
	float blast_force = 10.0f, blast_radius = 5.0f;
	/// <summary>
	/// 0 while alive, set to 1 by whichever death path runs first.
	/// </summary>
	int exploding;
	int vfx_level;
	
	public static GameEngine global = GameEngine.instance;
		
	// Called when game object is enabled
	public virtual void OnEnable () {

		exploding = 0;

		enemyTransform = transform;
		
		// Only tracers and orbs that exist when OnEnable runs are ignored.
		GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
		foreach( GameObject tracer in tracers )
			Physics.IgnoreCollision(collider, tracer.collider);
		
		GameObject[] orbs = GameObject.FindGameObjectsWithTag("gravity_orb");
		foreach( GameObject orb in orbs )
			Physics.IgnoreCollision(collider, orb.collider);

		// Reset before scaling, so each reuse of a pooled fighter scales the base value once.
		points = 25;
		points = (int)(points * GameEngine.points_modifier);
		
		attack_speed = GameEngine.attack_speed_AF;
		attack_speed *= GameEngine.difficulty_modifier;		
		
		vfx_level = GameEngine.vfx_level;

	}
				
	// Use LateUpdate for enemy and camera movements so that you can check all enemy ships before LateUpdate is called and apply final translation to the objects.
	public virtual void LateUpdate () {
		
		if( GameEngine.player_ship_alive != 0 && GameEngine.shipTransform ){
			
			target = GameEngine.shipTransform;
			
			// Each frame closes this fraction of the remaining gap, so the approach slows near the
			// ship: with a 10 unit gap and 0.025, it moves 0.25.
			enemyTransform.position = Vector3.Lerp( enemyTransform.position, target.position, attack_speed );
			enemyTransform.LookAt( target.position, new Vector3(1,0,0) );
			
		}

		// Runs even with no target, undoing any z change from the Lerp above.
		Vector3 temp = enemyTransform.position;
		temp.z = hover_depth;
		enemyTransform.position = temp;

	}

	public virtual void Explode(){		
		
		// enemyTransform is still null if OnEnable has not run.
		if( exploding == 0 && enemyTransform ){
		
			exploding = 1;
		
			GameEngine.instance.TrackPlayerKill();
			
			Entity_Manager.GetInstance().Spawn(enemy_explosion_2, enemyTransform.position, Quaternion.identity);
			
			// Double score: with 25 base points and a modifier of 1, this awards 50.
			GameEngine.instance.DestroyEnemyFighter(points*2, enemyTransform );
			
			// The pickup appears one unit below the fighter on y.
			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0,-1,0), Quaternion.identity);
			
			Entity_Manager.GetInstance().Despawn(gameObject);

		}


	}
	
	public virtual void OnTriggerEnter( Collider collision ) {
		
		// At 1 hit point or less on the ship, nothing happens here: no shield hit and the fighter
		// survives.
		if (collision.tag == "player_ship" && Ship_Controller.hit_points > 1 && exploding == 0) {
			
			exploding = 1;
			
			Ship_Controller.instance.Shield_Hit();
			
			GameEngine.instance.TrackPlayerHit();
			GameEngine.instance.TrackPlayerKill();
		
			GameObject newEffect = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			newEffect = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
			
			GameEngine.instance.DestroyEnemyFighter( points, enemyTransform );
			
			Hypnotic.trance.RaveHit_Yellow();
			
			Entity_Manager.GetInstance().Despawn(gameObject);
			
		}
		
	}
	
	
	public virtual void OnCollisionEnter( Collision collision ) {
			
		if (collision.collider.tag == "bullet" && exploding == 0) {
			
			exploding = 1;
			
			GameEngine.instance.TrackPlayerHit();
			GameEngine.instance.TrackPlayerKill();
		
			GameObject newEffect = (GameObject)Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
			newEffect = (GameObject)Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
			
			GameEngine.instance.DestroyEnemyFighter( points, enemyTransform );
			
			// All colliders within blast_radius, 5 units, are checked; any nearby enemy or
			// enemy_fighter holding an ExplodeInvoker explodes too, giving chain reactions.
			Collider[] cols = Physics.OverlapSphere(enemyTransform.position, blast_radius);
			
			foreach (Collider nearby in cols) {
			
				if(nearby.gameObject != gameObject){
					
					// Apply Explosion to Enemy Objects
					if ( nearby.tag == "enemy" || nearby.tag == "enemy_fighter" && nearby.gameObject != gameObject){
						
						if ( nearby.gameObject != gameObject || nearby.tag == "debris"){
							
							if ( nearby.gameObject.GetComponent(typeof(ExplodeInvoker)) != null )
								(nearby.gameObject.GetComponent(typeof(ExplodeInvoker)) as ExplodeInvoker).Explode();

						}

					}
					
				}
				
			}
			
			Hypnotic.trance.RaveHit_Yellow();

			newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position+new Vector3(0,-1,0), Quaternion.identity);
			
			// The SMASH achievement and its voice over fire only while CheckAchievement still
			// returns 0 for it.
			if( Player_Profile.instance && Player_Profile.instance.CheckAchievement( (int)Achievements.SMASH ) == 0 ){
				
				Player_Profile.instance.UnlockAchievement( (int)Achievements.SMASH );
				Audio_Ship_Nav.instance.StartCoroutine(Audio_Ship_Nav.instance.VoiceOver("voice_over_10"));
				
			}
			
			// Despawn comes last because the steps above still read enemyTransform.
			Entity_Manager.GetInstance().Despawn(gameObject);
			
		}
		
	}



}
