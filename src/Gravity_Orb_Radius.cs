/*
 * Spins its object about z at 45 degrees per second and holds it at hover_depth while
 * GameEngine.data_shield_disabled is 0; any other value destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class Gravity_Orb_Radius : MonoBehaviour
{
	public int hover_depth;
	private Transform enemyTransform;

	public virtual void Start()
	{
		enemyTransform = transform;
	}

	public virtual void Update()
	{
		if (GameEngine.data_shield_disabled == 0)
		{
			enemyTransform.Rotate(new Vector3(0, 0, 45 * Time.deltaTime));
			Vector3 position = enemyTransform.position;
			position.z = hover_depth;
			enemyTransform.position = position;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
