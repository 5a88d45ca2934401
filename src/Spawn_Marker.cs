/*
 * Blinks the renderer frame by frame for one second, then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class Spawn_Marker : MonoBehaviour
{
	private int counter;
	private float timeout;
	public virtual void Start ()
	{
		timeout = Time.time + 1f;
		renderer.enabled = true;
	}
	public virtual void LateUpdate ()
	{
		if (Time.time <= timeout)
		{
			counter ++;
			// Hidden at count 4, shown at 7 and reset, so each seven-frame cycle shows four frames
			// and hides three.
			if (counter == 4)
				renderer.enabled = false;
			else if (counter == 7)
			{
				renderer.enabled = true;
				counter=0;
			}
		}
		else 
			Destroy(gameObject);
	}	
	public virtual void Main ()
	{
	}
}
