/*
 * Keeps a bar at an offset below the player's ship and hides it by pushing it 200 units back on z.
 * BarOn shows it until an absolute time, and LateUpdate hides it once that time passes.
 */
using UnityEngine;

[System.Serializable]
public class Progress_Bar_Follow : MonoBehaviour
{
	private Transform barTransform;
	private Vector3 location;
	private int visible;
	private float timeout = 3f;
	public virtual void Awake ()
	{
		barTransform = transform;
		barTransform.position = new Vector3(0,-5,-200);
		BarOff();
	}
	public virtual void LateUpdate ()
	{			
		// When the ship is gone, the bar stays wherever it last was. While the bar is hidden,
		// location still holds z -200.
		if (GameEngine.player_ship_alive != 0 && GameEngine.shipTransform != null)
			barTransform.position = GameEngine.shipTransform.position+location;	
			// decay timer
		if (visible != 0)
		{
			if (Time.time >= timeout)
				BarOff();
		}
	}
	public virtual void BarOn (float duration)
	{
		timeout = Time.time + duration;
		location = new Vector3(0,-5,0);
		visible = 1;
	}
	public virtual void BarOff ()
	{
		location = new Vector3(0,-5,-200);
		visible = 0;
		barTransform.position = new Vector3(0,-5,-200);
	}
	public virtual void Main ()
	{
	}
}
