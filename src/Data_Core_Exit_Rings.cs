/*
 * Spins the object about its local Y axis at 0.5 × rotation_speed degrees per second, which is 60
 * with the default of 120, scaled by frame time.
 */
using UnityEngine;

[System.Serializable]
public class Data_Core_Exit_Rings : MonoBehaviour {

	public static GameEngine global = GameEngine.instance;
	private Transform ringsTransform;
	public int rotation_speed = 120;

	public virtual void Awake () {
		ringsTransform = transform;
	}

	public virtual void Update () {
		ringsTransform.Rotate(new Vector3(0, 0.5f, 0) * (rotation_speed * Time.deltaTime));
	}

}
