/*
 * An invisible shield that flashes for a quarter second and plays a hit sound when struck. Once
 * GameEngine.data_shield_disabled becomes 1, it spawns a blast at the origin and destroys the
 * level exit, its parent and itself.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_AI_Data_Shield : MonoBehaviour {

	public static GameEngine global = GameEngine.instance;
	public GameObject Blast_Radius;
	public GameObject Level_Exit;
	public GameObject _parent;
	/// <summary>
	/// Latch that makes the teardown in Update run only once.
	/// </summary>
	private int shield_disabled = 0;
	private float timeout = 0.0f;
	private int visible = 0;

	public virtual void Awake () {
		GetComponent<Renderer>().enabled = false;
	}

	public virtual void Update () {
		if ((GameEngine.data_shield_disabled == 1) && (shield_disabled == 0)) {
			shield_disabled = 1;
			Instantiate (Blast_Radius, Vector3.zero, Quaternion.identity);
			Destroy (Level_Exit);
			Destroy (_parent);
			Destroy (gameObject);
		}
		if ((visible == 1) && !(Time.time < timeout)) {
			GetComponent<Renderer>().enabled = false;
			visible = 0;
		}
	}

	public virtual void OnCollisionEnter (Collision collision) {
		// Because && binds tighter than ||, bullet hits flash the shield whatever
		// data_shield_disabled is, while the player ship only triggers it while that value is 0.
		if ((collision.collider.tag == "bullet") || (collision.collider.tag == "player_ship") && (GameEngine.data_shield_disabled == 0)) {
			AudioController.instance.HitShieldSFX();
			GetComponent<Renderer>().enabled = true;
			visible = 1;
			timeout = Time.time + 0.25f;
		}
	}

}
