/*
 * A gravity cube objective that grows as it absorbs colliding enemy objects, destroying each one
 * and adding to its hit points, total hit points, score and the scale of its parent. Bullets
 * damage it only while GameEngine.data_shield_disabled is 1. Each damaging hit updates
 * GameEngine.objective_percent, plays voice lines at set values and, near the ship, shows the
 * progress bar. Once hit points reach 0, the next bullet destroys it, awards its points, starts
 * the level complete coroutine and hides the bar. Start needs the scene objects named Progress_Bar
 * and Progress_Bar_Group.
 */
using UnityEngine;

public class Enemy_AI_Gravity_Cube : MonoBehaviour {

	public float hover_depth;
	float rotation_speed = 15.0f;
	float duration = 10.0f;
	
	/// <summary>
	/// Floats, so the ratio below is fractional: 20 of 25 gives objective_percent 80.
	/// </summary>
	float hit_points = 25, total_hit_points = 25;
	public GameObject enemy_hit, enemy_explosion;
	float points = 500;
	
	Transform enemyTransform;
	Vector3 startTransform;
	GameObject newExplosion, newHit, progressBar, progressBarParent;
	Progress_Bar prog_bar;
	Progress_Bar_Follow prog_bar_follow;
	int exploding;
	Explosion_Sparks sparks;
	
	public static GameEngine global = GameEngine.instance;
	
	public virtual void Start () {
		
		exploding = 0;
		
		enemyTransform = transform;

		startTransform = enemyTransform.position;
		
		progressBar = GameObject.Find("Progress_Bar");
		progressBarParent = GameObject.Find("Progress_Bar_Group");

		// Neither found object is null checked before GetComponent, so both must exist when Start
		// runs.
		prog_bar = (Progress_Bar)progressBar.GetComponent(typeof(Progress_Bar));
		prog_bar_follow = (Progress_Bar_Follow)progressBarParent.GetComponent(typeof(Progress_Bar_Follow));
		
		points = 500;
		points *= GameEngine.points_modifier;
		
		sparks = (Explosion_Sparks)enemy_hit.GetComponent(typeof(Explosion_Sparks));

	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		
		if (collision.collider.tag == "enemy") {
			
			var hitObject = collision.gameObject;
			
			if( sparks != null )   sparks.ShowHit();
			
			
			Hypnotic.trance.RaveHit();
			Destroy(hitObject);
			
			// Raising both totals by 5 lifts the ratio: 20/25 becomes 25/30.
			hit_points += 5;
			total_hit_points += 5;
			points += 50;
			
			// Needs a parent transform; the parent is what grows.
			enemyTransform.parent.localScale *= 1.005f;
			
		}
		
		if (collision.collider.tag == "bullet" && GameEngine.data_shield_disabled == 1) {
		
			// The bullet that takes hit points from 1 to 0 still lands here, so 25 hits empty a
			// fresh cube and the 26th destroys it.
			if (hit_points >= 1) {
		
				hit_points --;
				
				GameEngine.objective_percent = (int)( (hit_points/total_hit_points) * 100 );

				// Hit points move in whole steps, so each line plays once on the way down, or
				// again if absorbed enemies lift the value back above it.
				if( hit_points == 17 )         AudioController.instance.SystemAdminVO(5);
				if( hit_points == 13 )         AudioController.instance.SystemAdminVO(4);
				if( hit_points == 9 )         AudioController.instance.SystemAdminVO(3);
				if( hit_points == 5 )         AudioController.instance.SystemAdminVO(2);
				if( hit_points == 1 )         { AudioController.instance.SystemAdminVO(1); }
				
				
				GameEngine.instance.TrackPlayerHit();
				GameEngine.instance.AwardPoints(5);
				
				if( sparks != null )   sparks.ShowHit();
				
				Hypnotic.trance.RaveHit();
				
				AudioController.instance.EnemyHitSFX();

				enemyTransform.parent.localScale *= 1.005f;
				
				// The bar updates only with the ship alive, vfx_level of 2 or more, and within 40
				// units.
				if( GameEngine.player_ship_alive == 1  && GameEngine.vfx_level >= 2 ){
					
					float distanceToShip = Vector3.Distance(GameEngine.shipTransform.position, enemyTransform.position);

					if( distanceToShip <= 40 ){
					
						float percent = (hit_points/total_hit_points);
						
						if( prog_bar != null )
							prog_bar.ShowProgress(percent);
		
						progressBar.SendMessage("ShowProgress", percent);
					
					}
					
				}
				
			}else if( exploding == 0 ){
				
				exploding = 1;
				
				GameEngine.objective_percent = 0;
				
				GameEngine.instance.TrackPlayerHit();
				GameEngine.instance.TrackPlayerKill();
				
				newExplosion = (GameObject)Instantiate(enemy_explosion, transform.position, Quaternion.identity);
				
				// points is a float cast down here: 500 at modifier 1.5 is 750, plus 50 per
				// absorbed enemy.
				GameEngine.instance.DestroyEnemyShip( (int)points, enemyTransform );
			
				// Runs on GameEngine so the coroutine outlives this object's Destroy below.
				GameEngine.instance.StartCoroutine(GameEngine.instance.LevelComplete());
				
				if( prog_bar_follow != null )
					prog_bar_follow.BarOff();
				
				progressBarParent.SendMessage("BarOff");
				
				AudioController.instance.PlayerExplosionSFX();
			
				Hypnotic.trance.RaveHit();

				Destroy(gameObject);
				
			}
			
		}

	}

}
