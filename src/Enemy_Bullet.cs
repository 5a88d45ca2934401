/*
 * Handles a turret bullet from spawn to removal: Start moves it to z -1, stops it colliding with
 * other enemy bullets and schedules destruction after 5 seconds. Hitting the ship while hit_points
 * is above 1 costs a shield, and any collision except with Enemy_Turret leaves a hit_decal. Each
 * of these, and leaving the view, destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_Bullet : MonoBehaviour
{
	public GameObject hit_decal; // spawn when hitting trapazoid
	
	public virtual void Start()
	{
		
		// reset zpos
		float z = -1;
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
		
		// ignore other bullets
		GameObject[] _bullets;
		_bullets = GameObject.FindGameObjectsWithTag("enemy_bullet");
		for(int i=0; i < _bullets.Length; i++)
		{
			if(_bullets[i] != gameObject) Physics.IgnoreCollision(collider, _bullets[i].collider);
		}
		
		// destroy after 5 seconds
		Destroy(gameObject,5f);
	}
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		if((collision.tag == "player_ship") && (Ship_Controller.hit_points > 1))
		{
			Ship_Controller.instance.Shield_Hit();
			GameObject newHit = (GameObject)Instantiate(hit_decal, transform.position, Quaternion.identity);			
			Destroy(gameObject);
		}
			
	}
	
		public virtual void OnCollisionEnter(Collision collision)
	{
		// destroy when hitting anything but the turret
		if(collision.collider.name != "Enemy_Turret")
		{
				GameObject newHit = (GameObject)Instantiate(hit_decal, transform.position, Quaternion.identity);			
				Destroy(gameObject);	
		}
			
	}
		
	public virtual void OnBecameInvisible() => Destroy(gameObject);
    

} // class
