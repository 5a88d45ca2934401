/*
 * Flickers video static over a black screen: each frame has a small random chance to swap in the
 * noise texture at one of four quarter-sheet offsets. The noise stays for 0.08 seconds before
 * Update puts the black texture back.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Video_FX : MonoBehaviour {
	//STATIC NOISE
	private Vector2 offset_1 = new Vector2(0.0f,0.0f);
	private Vector2 offset_2 = new Vector2(0.5f,0.0f);
	private Vector2 offset_3 = new Vector2(0.0f,0.5f);
	private Vector2 offset_4 = new Vector2(0.5f,0.5f);
	
	private int noise_on = 0; //state
	private float timeout;
	private float duration = 0.08f; //in seconds
	
	//ASSETS
	public Texture black_tex;
	public Texture fx_tex;
	
	public void Update() {
		//STATIC
		int tick = UnityEngine.Random.Range(1,100);
		if (tick >= 98) VideoStatic();
		
		// The noise_on flag makes the black texture be set once per burst instead of every frame.
		if (noise_on == 1 && Time.time >= timeout) {
			renderer.material.mainTexture=black_tex; //noise effect off
			noise_on = 0;
		}
	}
	
	public void VideoStatic() {
		// Integer Range gives 1 to 4, one value per quadrant.
		int set = UnityEngine.Random.Range(1,5);
		Vector2 current_offset = new Vector2();
		switch (set) {
			case 1:
				current_offset=offset_1;
				break;
			case 2:
				current_offset=offset_2;
				break;
			case 3:
				current_offset=offset_3;
				break;
			case 4:
				current_offset=offset_4;
				break;
		}
		renderer.material.mainTextureOffset = current_offset;
		
		renderer.material.mainTexture=fx_tex; //noise effect on
		
		// A new burst while noise is already on pushes the end time out again.
		timeout=Time.time + duration;
		
		noise_on = 1;
	}
}
