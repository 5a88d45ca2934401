/*
 * Offsets the material's texture by a random 0 or 0.5 on each axis, then destroys the object 30
 * seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class Ghost_Data_Player : MonoBehaviour
{
	public float offset_x;
	public float offset_y;
	public virtual void Start ()
	{
		ShowData();
		Destroy(gameObject, 30);
	}
	public virtual void ShowData ()
	{
		// The integer Range excludes 100, so roll is 1–99, and the last branch gets 24 values
		// against 25 for each of the others.
		var roll = Random.Range(1,100);
		if (roll <= 25)
		{
			offset_x = 0;
			offset_y = 0;
		}
		else if (roll >= 26 && roll <= 50)
		{
			offset_x = 0; 
			offset_y = .5f;
		}
		else if (roll >= 51 && roll <= 75)
		{
			offset_x = .5f; 
			offset_y =  0;			
		}
		else 
		{
			offset_x = .5f; 
			offset_y =  .5f;
		}

		renderer.material.mainTextureOffset = new Vector2(offset_x,offset_y);
	}
	public virtual void Main ()
	{
	}
}
