using UnityEngine;

[System.Serializable]
public class Data_Core_Exit_Rings : MonoBehaviour {

	public static GameEngine global = GameEngine.instance;
	private Transform enemyTransform;
	public int rotation_speed = 120;

	public virtual void Awake () {
		enemyTransform = transform;
		// Scales by the frame time at Awake once and truncates to int, so at 60 fps 120 * 0.0167 =
		// 2; a slow first frame gives a faster spin for the object's whole life.
		rotation_speed = (int)(rotation_speed * Time.deltaTime);
	}

	public virtual void Update () {
		enemyTransform.Rotate(new Vector3(0, 0.5f, 0) * rotation_speed);
	}

}
