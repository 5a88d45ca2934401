using UnityEngine;

[System.Serializable]
public class Data_Core_Exit_Rings : MonoBehaviour {

	public static GameEngine global = GameEngine.instance;
	private Transform enemyTransform;
	public int rotation_speed = 120;

	public virtual void Awake () {
		enemyTransform = transform;
	}

	public virtual void Update () {
		enemyTransform.Rotate(new Vector3(0, 0.5f, 0) * (rotation_speed * Time.deltaTime));
	}

}
