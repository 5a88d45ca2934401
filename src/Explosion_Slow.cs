/*
 * Grows the object from its spawned scale for 1.25 seconds by 1 + 2.5 × the fixed step each step
 * (1.05 at 0.02 s), then destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Explosion_Slow : MonoBehaviour {

	private float timeout = 1.25f;
	private Transform vfxTransform;
	private float scale_speed = 2.5f;

	public virtual void Awake () {
		vfxTransform = transform;
		timeout = Time.time + timeout;
	}

	public virtual void FixedUpdate () {
		if (Time.time < timeout) {
			vfxTransform.localScale = vfxTransform.localScale * (scale_speed * Time.deltaTime + 1.0f);
		}
		else {
			Destroy (gameObject);
		}
	}

}
