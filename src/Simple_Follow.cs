using UnityEngine;

[System.Serializable]
public class Simple_Follow : MonoBehaviour
{
	private Transform target;
	[HideInInspector]
	public Transform rigTransform;
	public Simple_Follow ()
	{
	}
	public virtual void Start ()
	{
		rigTransform = transform;
		GameObject lockon = GameObject.Find("Lockon_Level_1");
		target = lockon.transform;
	}
	/// <summary>
	/// Copies only x and y from the target, so the rig keeps its own z.
	/// </summary>
	public virtual void LateUpdate ()
	{			
		var x_axis = target.position.x;
		var new_pos_x = rigTransform.position;
		new_pos_x.x = x_axis;
		rigTransform.position = new_pos_x;
		var y_axis = target.position.y;
		var new_pos_y = rigTransform.position;
		new_pos_y.y = y_axis;
		rigTransform.position = new_pos_y;
	}
	public virtual void Main ()
	{
	}
}
