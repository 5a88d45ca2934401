/*
 * A trigger that, while GameEngine.data_shield_disabled is 1, pulls each rigidbody tagged enemy or
 * player_ship toward its centre on every physics step it stays inside. Collisions with enemy_swarm
 * objects present at enable are ignored.
 */
using UnityEngine;

public class Enemy_AI_Gravity_Cube_Surface : MonoBehaviour {

	[HideInInspector]
	public Transform enemyTransform;
	public GameObject enemy_explosion;
	
	public static GameEngine global = GameEngine.instance;
	
	public virtual void OnEnable () {
	
		enemyTransform = transform;
		
		GameObject[] shots = GameObject.FindGameObjectsWithTag("enemy_swarm");
		foreach( GameObject shot in shots )
			Physics.IgnoreCollision(collider, shot.collider);
		
		
	}
	
	public virtual void OnTriggerStay( Collider collision ) {
		
		if( GameEngine.data_shield_disabled == 1 ){
		
			if ( collision.tag == "enemy" || collision.tag == "player_ship"){
			
				float strength = -3.5f;  //negative because we want to pull towards center
					
				if (collision.rigidbody){

					Debug.Log("/////  IMPLOSION /////");
					Vector3 direction = enemyTransform.position - collision.transform.position;
					// Dividing by the magnitude gives a unit vector, so the pull is always 3.5
					// toward the centre, at any distance.
					if( direction != null )   collision.rigidbody.AddForce(direction/direction.magnitude * -strength);
							
				}
				
				
				
			}
		
		}


	}
	

}
