/*
 * When the player ship enters the trigger, this starts LevelComplete on GameEngine, so the
 * coroutine keeps running after this exit is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class Exit_Trigger : MonoBehaviour {

	public static GameEngine global = GameEngine.instance;

	public virtual void OnTriggerEnter(Collider collision) { 
		if (collision.tag == "player_ship") {
			GameEngine.instance.StartCoroutine(GameEngine.instance.LevelComplete());
			Destroy (gameObject);
		}
	}

}
