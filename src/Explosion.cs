/*
 * Scales an effect up from unit size for a quarter second in fixed steps, then destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Explosion : MonoBehaviour {

	private float timeout = 0.25f;
	private Transform vfxTransform;
	private float scale_speed = 5.0f;
	public GameObject child;
	private Transform childTransform;

	public virtual void Awake () {
		vfxTransform = transform;
		childTransform = transform;
		childTransform.position = vfxTransform.position;
		timeout = Time.time + timeout;
		vfxTransform.localScale = Vector3.one;
	}

	public virtual void FixedUpdate () {
		if (Time.time < timeout) {
			// The growth factor is 1.12 + 5 × the fixed step. At Unity's default step of 0.02 s
			// that is 1.22 per step, about 11 times larger after 12 steps.
			vfxTransform.localScale = vfxTransform.localScale * (scale_speed * Time.deltaTime + 1.12f);
		}
		else {
			Destroy (gameObject);
		}
	}

}
