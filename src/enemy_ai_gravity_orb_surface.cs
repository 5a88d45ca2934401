/*
 * A trigger shell for the gravity orb that pulls enemy and player_ship rigidbodies toward its
 * centre while GameEngine.data_shield_disabled is 1. On enable it ignores other orbs, walls and
 * enemy_swarm objects. Leaving the view disables the script and coming back enables it again.
 */
using UnityEngine;

public class Enemy_AI_Gravity_Orb_Surface : MonoBehaviour {

	[HideInInspector]
	public Transform enemyTransform;
	public GameObject enemy_explosion;
	
	public static GameEngine global = GameEngine.instance;
	
	public virtual void OnEnable () {
	
		enemyTransform = transform;
		
		GameObject[] orbs = GameObject.FindGameObjectsWithTag("gravity_orb");
		foreach( GameObject orb in orbs )
			if( orb != gameObject )		Physics.IgnoreCollision(collider, orb.collider);

		GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
		foreach( GameObject wall in walls )
			Physics.IgnoreCollision(collider, wall.collider);

		GameObject[] shots = GameObject.FindGameObjectsWithTag("enemy_swarm");
		foreach( GameObject shot in shots )
			Physics.IgnoreCollision(collider, shot.collider);
		
	}
	
	public virtual void OnBecameInvisible() {
        // The renderer stays enabled: a disabled one gets no OnBecameVisible, so it would never
        // show again.
		enabled = false;
    }

    public virtual void OnBecameVisible () {
        renderer.enabled = true;
		// Re-enabling after OnBecameInvisible reruns OnEnable, repeating the IgnoreCollision calls
		// for the orbs, walls and swarm objects present at that moment.
		enabled = true;	
    }
	
	public virtual void OnTriggerStay( Collider collision ) {
		
		if( GameEngine.data_shield_disabled == 1 ){
		
			if ( collision.tag == "enemy" || collision.tag == "player_ship"){
			
				float strength = -3.5f;  //negative because we want to pull towards center
					
				if (collision.rigidbody){

					Debug.Log("/////  IMPLOSION /////");
					Vector3 direction = enemyTransform.position - collision.transform.position;
					// A unit vector times 3.5, so the pull is the same at any distance.
					if( direction != null )   collision.rigidbody.AddForce(direction/direction.magnitude * -strength);
							
				}
				
			}
		
		}
		
		
	}
	

}
