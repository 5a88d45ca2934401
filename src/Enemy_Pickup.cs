using UnityEngine;

[System.Serializable]
public class Enemy_Pickup : MonoBehaviour
{
	public GameObject enemy_explosion;
	public GameObject ghost_data;
	
	// Rotation Vars
	int rotation_speed = 30;
	int rotation_x = 1;
	int rotation_y = 1;
	int rotation_z = 1;
	
	private Transform pickupTransform;
	private Vector3 pickupScale;

	GameObject newExplosion;
	int collected;
	float ghost_data_timeout;
	int ghost_data_spawned;
	
	public virtual void OnEnable()
	{
			
		// start init
		collected = 0;
		pickupTransform = transform;	
		
		// Despawn is scheduled as soon as it is enabled, so each pooled reuse gets its own 5
		// second window.
		Entity_Manager.GetInstance().Despawn(gameObject, 5f); // Allow certain time for pickup, then despawn
		renderer.enabled = true;
	}
	
	// The renderer stays enabled: a disabled one gets no OnBecameVisible, so it would never show
	// again.
	public virtual void OnBecameInvisible() { }
     

	public virtual void OnBecameVisible() => renderer.enabled = true;
	

	
	//This function is called when the object hits another.
	public virtual void OnTriggerEnter(Collider collision)
	{
		// Unlike PickUp, this does not check collected, so a second trigger contact in the same
		// frame can collect twice.
		if(collision.tag == "player_ship")
		{
			collected = 1;
			
			// Spawn explosion
			newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion, pickupTransform.position, Quaternion.identity);	
			
			// Collect
			GameEngine.instance.CollectPickUp();
			
			// Despawn
			Entity_Manager.GetInstance().Despawn(gameObject);			

		}
		
	}//ontriggerenter
	
	public virtual void PickUp()
	{
		if(collected == 0)
		{
			collected = 1;
			
			// Spawn explosion
			newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion, pickupTransform.position, Quaternion.identity);	
			
			// Collect
			GameEngine.instance.CollectPickUp();
			
			// Despawn
			Entity_Manager.GetInstance().Despawn(gameObject);	
		}

	}//PickUp
	
} // class
