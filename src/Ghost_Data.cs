/*
 * Despawns its object through the entity manager five seconds after starting, or sooner once no
 * camera renders it.
 */
using System;
using UnityEngine;

[Serializable]
public class Ghost_Data : MonoBehaviour
{
	public float offset_x;
	public float offset_y;

	public virtual void Start()
	{
		Entity_Manager.GetInstance().Despawn(gameObject, 5f);
	}

	public virtual void OnBecameInvisible()
	{
		Entity_Manager.GetInstance().Despawn(gameObject);
	}

	public virtual void Main()
	{
	}
}
