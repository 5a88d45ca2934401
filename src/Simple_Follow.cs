/*
 * After each frame's updates, copies the x and y of the object named Lockon_Level_1 onto this
 * transform and leaves z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class Simple_Follow : MonoBehaviour
{
	private Transform target;
	[HideInInspector]
	public Transform rigTransform;
	public virtual void Start ()
	{
		rigTransform = transform;
		// GameObject.Find only returns active objects, so this object must exist and be active
		// when Start runs.
		GameObject lockon = GameObject.Find("Lockon_Level_1");
		target = lockon.transform;
	}
	public virtual void LateUpdate ()
	{			
		var position = rigTransform.position;
		position.x = target.position.x;
		rigTransform.position = position;
		position = rigTransform.position;
		position.y = target.position.y;
		rigTransform.position = position;
	}
	public virtual void Main ()
	{
	}
}
