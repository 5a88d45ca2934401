using UnityEngine;

[System.Serializable]
public class BulletControl : MonoBehaviour
{
	/// <summary>
	/// Stops bullets colliding with each other, but only with bullets that exist when this one
	/// spawns.
	/// </summary>
	public virtual void Awake ()
	{
		var bullets = GameObject.FindGameObjectsWithTag("bullet");
		var index = 0;
		var count = bullets.Length;
		while (index < count)
		{
			var bullet = bullets[index];
			if (bullet != gameObject)
				Physics.IgnoreCollision(collider, bullet.collider);
			++index;
		}
		// Lifetime cap. Hitting anything or leaving the view destroys the bullet sooner.
		Destroy(gameObject, 0.5f);
	}
	public virtual void OnCollisionEnter (Collision collision)
	{
		Destroy(gameObject);
	}
	public virtual void OnBecameInvisible ()
	{
		Destroy(gameObject);
	}
	public virtual void Main ()
	{
	}
}
