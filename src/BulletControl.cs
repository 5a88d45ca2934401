/*
 * Destroys a bullet half a second after it spawns, on any collision, or when no camera sees it.
 */
using UnityEngine;

[System.Serializable]
public class BulletControl : MonoBehaviour
{
	public virtual void Awake ()
	{
		// Each new bullet ignores the bullets already present, so bullets spawned together pass
		// through each other.
		foreach (var bullet in GameObject.FindGameObjectsWithTag("bullet"))
		{
			if (bullet != gameObject)
				Physics.IgnoreCollision(collider, bullet.collider);
		}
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
