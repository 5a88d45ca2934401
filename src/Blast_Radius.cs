/*
 * Grows a blast from unit scale for 0.75 seconds and then destroys it, keeping
 * GameEngine.total_blast_radius one higher while it exists.
 */
using UnityEngine;

[System.Serializable]
public class Blast_Radius : MonoBehaviour {

	float timeout = 0.75f;
	private Transform blastTransform;
	private float scale_speed = 5.0f;

	public virtual void Start () {
		GameEngine.total_blast_radius += 1;
		blastTransform = transform;
		timeout = Time.time + timeout;
		blastTransform.localScale = Vector3.one;
	}

	public virtual void Update () {
		if (Time.time < timeout) {
			// Each frame multiplies the scale by 1 + 5 × deltaTime. At 60 fps that is about 1.083
			// per frame, so after roughly 45 frames the blast is about 37 times larger.
			blastTransform.localScale = blastTransform.localScale * (scale_speed * Time.deltaTime + 1.0f);
		}
		else {
			GameEngine.total_blast_radius -= 1;
			GameEngine.total_blast_radius = Mathf.Abs(GameEngine.total_blast_radius);
			Destroy (gameObject);
		}
	}

}
