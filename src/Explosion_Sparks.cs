/*
 * Keeps a spark sprite hidden until ShowHit turns it to a random angle about Z and shows it for
 * 0.08 seconds, after which Update hides it. Each new hit restarts the timer.
 */
using UnityEngine;

[System.Serializable]
public class Explosion_Sparks : MonoBehaviour {

	private Transform vfxTransform;
	private int counting = 0;
	private float timeout = 0.0f;
	private float duration = 0.08f;

	public virtual void Start () {
		vfxTransform = transform;
		GetComponent<Renderer>().enabled = false;
	}

	public virtual void Update () {
		if ((counting == 1) && !(Time.time < timeout)) {
			GetComponent<Renderer>().enabled = false;
			counting = 0;
		}
	}

	public virtual void ShowHit () {
		vfxTransform.Rotate(0, 0, Random.Range(0, 360.0f));
		GetComponent<Renderer>().enabled = true;
		timeout = Time.time + duration;
		counting = 1;
	}

}
