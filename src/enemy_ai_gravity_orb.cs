/*
 * A gravity orb objective with 50 hit points. On enable it ignores the other orbs and the walls,
 * moves to z -100 and scales its points. Colliding enemies are destroyed with a grow effect and
 * add 5 hit points and 50 points. Every bullet damages it, counting hits on GameEngine's stats and
 * showing the progress bar when the ship is within 40 units. At 0 hit points the next bullet
 * spawns the explosion through Entity_Manager, awards the points and destroys the orb.
 */
using UnityEngine;

public class Enemy_AI_Gravity_Orb : MonoBehaviour {

	public float hover_depth;
	float rotation_speed = 15.0f;
	float duration = 10.0f;
	
	float hit_points = 50, total_hit_points = 50;
	public GameObject enemy_hit, enemy_explosion, grow_explosion;
	int points = 500;
	
	Transform enemyTransform;
	Vector3 startTransform;
	GameObject newExplosion, newHit, progressBar;
	int exploding;
	
	public static GameEngine global = GameEngine.instance;
		
	public virtual void OnEnable () {
		
		exploding = 0;
		
		enemyTransform = transform;
		startTransform = enemyTransform.position;
		
		GameObject[] orbs = GameObject.FindGameObjectsWithTag("gravity_orb");
		// Skips the orb itself.
		foreach( GameObject orb in orbs )
			if( orb != gameObject )		Physics.IgnoreCollision(collider, orb.collider);
	
		GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
		foreach( GameObject wall in walls )
			Physics.IgnoreCollision(collider, wall.collider);
			
		Vector3 temp = enemyTransform.position;
		temp.z = -100;
		enemyTransform.position = temp;
		
		progressBar = GameObject.Find("Progress_Bar");
	
		// Truncates to int: 500 at modifier 1.25 gives 625.
		points = (int)(points * GameEngine.points_modifier);

	}
	
	/// <summary>
	/// Leaves the renderer and the script on: a disabled renderer gets no OnBecameVisible, and
	/// enabling the script again would rerun OnEnable (the modifier on points again, z back to
	/// -100).
	/// </summary>
	public virtual void OnBecameInvisible() {
    }

    /// <summary>
    /// Both assignments do nothing while the renderer and script are already on.
    /// </summary>
    public virtual void OnBecameVisible () {
        renderer.enabled = true;
		enabled = true;	
    }
	
	public virtual void OnCollisionEnter(Collision collision) {
		
		if (collision.collider.tag == "enemy") {
			
			var hitObject = collision.gameObject;
			
			newExplosion = (GameObject)Instantiate(grow_explosion, hitObject.transform.position, Quaternion.identity);
			
			Hypnotic.trance.RaveHit();
			Destroy(hitObject);
			
			hit_points += 5;
			total_hit_points += 5;
			points += 50;
			
			enemyTransform.parent.localScale *= 1.005f;

		}
		
		if (collision.collider.tag == "bullet") {
		
			// As with the cube, 50 hits bring a fresh orb to 0 and the 51st destroys it.
			if (hit_points >= 1) {
		
				hit_points--;
				
				// The hit is counted on GameEngine's static stat.
				GameEngine.stats_player_total_hits++;
				
				GameEngine.instance.AwardPoints(5);
				
				newHit = (GameObject)Instantiate(enemy_hit, transform.position, Quaternion.identity);
				
				Hypnotic.trance.RaveHit();

				enemyTransform.parent.localScale *= 1.005f;
				
				float distanceToShip = Vector3.Distance(GameEngine.shipTransform.position, enemyTransform.position);

				if(GameEngine.player_ship_alive == 1 && distanceToShip <= 40){
					
					// Example: 40 of 50 left sends 0.8.
					float percent = (hit_points/total_hit_points);
	
					progressBar.SendMessage("ShowProgress", percent);
					
				}
				
			}else if( exploding == 0){
				
				exploding = 1;
				
				GameEngine.stats_player_total_hits ++;
				GameEngine.stats_player_total_kills ++;
				
				// The explosion comes from Entity_Manager, while the orb itself is destroyed.
				newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion, transform.position, Quaternion.identity);
				
				GameEngine.instance.DestroyEnemyShip(points, enemyTransform );
				
				Hypnotic.trance.RaveHit();

				Destroy(gameObject);
				
			}
			
		}

	}

}
