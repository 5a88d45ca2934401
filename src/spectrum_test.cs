/*
 * Visualises a looping audio track from its spectrum. Awake starts playback. Each FixedUpdate
 * reads 64 spectrum bins, sums them into six bands and picks the loudest band. That band sets a
 * background colour, the particle colours and a cube texture, and when strong enough a background
 * image, through SwitchCube and SwitchBackground. Single bins then scale and rotate a sphere and
 * cube, stretch the bars, widen the camera's field of view and drive the particle emitter. While
 * the source is not playing, the sphere, cube and emitter are hidden and the bars fall to rest
 * height.
 */
using System;
using UnityEngine;

public class spectrum_test : MonoBehaviour
{
	public AudioListener Audio;
	public AudioSource _AudioSource;
	public AudioClip track_1;
	public Color colorStart = Color.black;
	public Color colorEnd = Color.green;
	public float duration = 1.0F;
	Color color_purple = new Color(0.27f,0.11f,0.47f,1);
	Color color_blue = new Color(0.11f,0.14f,0.47f,1);
	Color color_green = new Color(0f,0.75f,0.05f,1);
	Color color_yellow = new Color(1f,0.75f,0f,1);
	Color color_orange = new Color(0.75f,0.36f,0f,1);
	Color color_red = new Color(0.75f,0f,0f,1);
	Color color_pink = new Color(0.75f,0f,0.75f,1);
	public GameObject GO;
	Transform SphereTransform;
	public GameObject GO2;
	public GameObject Cube1;
	Transform CubeTransform;
	public Material Bar_Material;
	public GameObject Background;
	public Material SynthColorMaterial;
	public GameObject Images;
	public GameObject[] bars;
	public Transform[] barTransforms;
	public ParticleEmitter Emitter;
	float _r = 1.0f;
	float _g = 1.0f;
	float _b = 1.0f;
	public Light pointLight;
	public int channel1;
	public int channel2 = 1;
	public int numSamples = 64;
	public int freq;
	public int freq2;
	public int freq3;
	public float [] spectrum_block = new float[64];
	public float [] frequency_ranges = new float[6];
	int DominantFrq;
	UnityScript.Lang.Array Frq = new UnityScript.Lang.Array(6);
	int num_Frq = 6;
	float db;
	public Texture base_tex;
	public Texture countdown_tex;
	public Texture tex_1;
	public Texture tex_2;
	public Texture tex_3;
	public Texture tex_4;
	public Texture tex_5;
	public Texture tex_6;
	public Texture walltex_1;
	public Texture walltex_2;
	public Texture walltex_3;
	public Texture walltex_4;
	public Texture walltex_5;
	public Texture walltex_6;
	Color bg_color;
	Color pcolor_1;
	Color pcolor_2;
	Color pcolor_3;
	public void Awake() {
		SphereTransform = GO.transform;
		CubeTransform = Cube1.transform;
		Debug.Log("LENGTH " + _AudioSource.clip.length);
		// Looping keeps the source playing, so FixedUpdate stays in its visualising branch after
		// the clip's end.
		_AudioSource.loop = true;
		_AudioSource.Play();
	}
	public void FixedUpdate () {
		frequency_ranges = new float[6];
		for(int i = 0; i < frequency_ranges.Length; i++)
			frequency_ranges[i] = 0;
		Frq.Clear();
		db = 0;
		spectrum_block = new float[64];
		// Fills all 64 bins from channel 0 using a rectangular window. The bin indices used below
		// assume this length.
		_AudioSource.GetSpectrumData(spectrum_block, 0, FFTWindow.Rectangular);
		for(int i = 0; i < spectrum_block.Length; i++) {
			// Band widths double: bins 0-1, 2-3, 4-7, 8-15, 16-31 and 32-63.
			if(i <= 1)
				frequency_ranges[0] += spectrum_block[i];
			else if(i >= 2 && i <= 3)
				frequency_ranges[1] += spectrum_block[i];
			else if(i >= 4 && i <= 7)
				frequency_ranges[2] += spectrum_block[i];
			else if(i >= 8 && i <= 15)
				frequency_ranges[3] += spectrum_block[i];
			else if(i >= 16 && i <= 31)
				frequency_ranges[4] += spectrum_block[i];
			else if(i >= 32)
				frequency_ranges[5] += spectrum_block[i];
			db += spectrum_block[i];
		}
		for(int i = 0; i < num_Frq; i++)
			Frq.Push(frequency_ranges[i]);
		// After the descending sort, Frq[0] is the largest band sum. The matching loop has no
		// break, so on a tie the highest index wins, and all-zero silence selects band 5.
		Frq.Sort();
		Frq.Reverse();
		for(int i = 0; i < frequency_ranges.Length; i++)
			if(object.Equals(Frq[0], frequency_ranges[i]))
				DominantFrq = i;
		if(_AudioSource.isPlaying && spectrum_block.Length > 0) {
			ParticleAnimator particle_animator = (ParticleAnimator)Emitter.GetComponent(typeof(ParticleAnimator));
			Color[] colors = particle_animator.colorAnimation;
			float _size = Mathf.Clamp(spectrum_block[0], 0f, 0.5f);
			switch(DominantFrq) {
				case 0:
					bg_color = Color.black;
					pcolor_1 = color_blue;
					// Multiplying by this Vector4 scales only alpha, giving the second and third
					// particle colours half and quarter opacity.
					pcolor_2 = color_purple * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_pink * new Vector4(1f, 1f, 1f, 0.25f);
					// Integer Range excludes its maximum, so the lowest band picks a cube texture
					// from 1 to 5 at random.
					SwitchCube(UnityEngine.Random.Range(1, 6));
					// Each case changes the background image only when its band sum is above 0.5.
					if(frequency_ranges[0] > 0.5f)
					SwitchBackground(1);
					break;
				case 1:
					bg_color = color_blue;
					pcolor_1 = color_blue;
					pcolor_2 = color_purple * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_pink * new Vector4(1f, 1f, 1f, 0.25f);
					SwitchCube(2);
					if(frequency_ranges[1] > 0.5f)
						SwitchBackground(2);
					break;
				case 2:
					bg_color = color_green;
					pcolor_1 = color_blue;
					pcolor_2 = color_purple * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_pink * new Vector4(1f, 1f, 1f, 0.25f);
					SwitchCube(3);
					if(frequency_ranges[2] > 0.5f)
						SwitchBackground(3);
					break;
				case 3:
					bg_color = color_yellow;
					pcolor_1 = color_orange;
					pcolor_2 = color_orange * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_orange * new Vector4(1f, 1f, 1f, 0.25f);
					SwitchCube(4);
					if(frequency_ranges[3] > 0.5f)
						SwitchBackground(4);
					break;
				case 4:
					bg_color = color_orange;
					pcolor_1 = color_yellow;
					pcolor_2 = color_yellow * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_yellow * new Vector4(1f, 1f, 1f, 0.25f);
					SwitchCube(5);
					if(frequency_ranges[4] > 0.5f)
						SwitchBackground(5);
					break;
				case 5:
					bg_color = color_red;
					pcolor_1 = color_orange;
					pcolor_2 = color_yellow * new Vector4(1f, 1f, 1f, 0.5f);
					pcolor_3 = color_pink * new Vector4(1f, 1f, 1f, 0.25f);
					SwitchCube(6);
					if(frequency_ranges[5] > 0.5f)
						SwitchBackground(6);
					break;
			}
			// Time.frameCount counts rendered frames, so the camera and bar colours update only
			// when it is a multiple of ten.
			if(Time.frameCount % 10 == 0) {
				camera.backgroundColor = bg_color;
				Bar_Material.color = bg_color;
			}
			// Only entries 2 to 4 of the animator's colours are replaced; the others keep their
			// values.
			colors[2] = pcolor_1;
			colors[3] = pcolor_2;
			colors[4] = pcolor_3;
			particle_animator.colorAnimation = colors;
			// The sphere shows only while bin 0 is at most 0.5. Its uniform scale is 0.5 plus 20
			// times bin freq3, so 0.02 gives 0.9, and freq3 must lie in 0 to 63.
			if(spectrum_block[0] <= 0.5f) {
				GO.active = true;
				Vector3 sphereScale = SphereTransform.localScale;
				sphereScale.y = 0.5f + spectrum_block[freq3] * 20;
				sphereScale.x = 0.5f + spectrum_block[freq3] * 20;
				sphereScale.z = 0.5f + spectrum_block[freq3] * 20;
				SphereTransform.localScale = sphereScale;
				// Bins 4 to 6, clamped to 0..1, rotate the sphere by up to 30 degrees per fixed
				// step on each axis.
				SphereTransform.Rotate(Mathf.Clamp(spectrum_block[4],0f,1f)*30, Mathf.Clamp(spectrum_block[5],0f,1f)*30, Mathf.Clamp(spectrum_block[6],0f,1f)*30);
			}
			else
				GO.active = false;
			if(spectrum_block[1] >= 0.25f) {
				Cube1.active = true;
				// The cube shows when bin 1 reaches 0.25, and its position is taken directly from
				// bins 0, 4 and 6.
				CubeTransform.position = new Vector3(spectrum_block[0],spectrum_block[4],spectrum_block[6]);
				CubeTransform.Rotate(Mathf.Clamp(spectrum_block[0],0.0f,1f)*10, Mathf.Clamp(spectrum_block[1],0.0f,1f)*10, Mathf.Clamp(spectrum_block[2],0.0f,1f)*10);
			}
			else
				Cube1.active = false;
			// Bar i follows bin i at height 0.5 plus ten times its value, so barTransforms may
			// hold at most 64 entries.
			for(int i = 0; i < barTransforms.Length; i++) {
				Vector3 barScale = barTransforms[i].localScale;
				barScale.y = 0.5f + spectrum_block[i] * 10;
				barTransforms[i].localScale = barScale;
			}
			// Bin 0 widens the view: a value of 0.3 gives 63 degrees.
			Camera.main.fieldOfView = 60 + spectrum_block[0]*10;
			// The emitter runs, with minEnergy equal to bin 0, only while that bin is at most 0.5.
			// Above 0.5, each step shows a random background from 0 to 6 and never the countdown
			// texture.
			if(spectrum_block[0] <= 0.5f) {
				Emitter.emit = true;
				Emitter.minEnergy = spectrum_block[0];
			} else
				Emitter.emit = false;
			if(spectrum_block[0] > 0.5f)
				SwitchBackground(UnityEngine.Random.Range(0,7));
		}
		else {
			GO.active = false;
			Cube1.active = false;
			Emitter.emit = false;
			// Null bar entries are skipped; every other bar returns to height 0.5.
			for(int i = 0; i < barTransforms.Length; i++) if(barTransforms[i]) {
				Vector3 barScale = barTransforms[i].localScale;
				barScale.y = 0.5f;
				barTransforms[i].localScale = barScale;
			}
		}
	}
	/// <summary>
	/// IDs 0 to 7 pick a background texture. Any other value clears the texture to null.
	/// </summary>
	public void SwitchBackground(object ID) {
		switch(ID) {
			case 0:
				Images.renderer.material.mainTexture = base_tex;
				break;
			case 1:
				Images.renderer.material.mainTexture = tex_1;
				break;
			case 2:
				Images.renderer.material.mainTexture = tex_2;
				break;
			case 3:
				Images.renderer.material.mainTexture = tex_3;
				break;
			case 4:
				Images.renderer.material.mainTexture = tex_4;
				break;
			case 5:
				Images.renderer.material.mainTexture = tex_5;
				break;
			case 6:
				Images.renderer.material.mainTexture = tex_6;
				break;
			case 7:
				Images.renderer.material.mainTexture = countdown_tex;
				break;
			default:
				Images.renderer.material.mainTexture = null;
				break;
		}
	}
	/// <summary>
	/// IDs 1 to 6 pick a cube texture. Zero or any other value clears it.
	/// </summary>
	public void SwitchCube(object ID) {
		switch(ID) {
			case 1:
				Cube1.renderer.material.mainTexture = walltex_1;
				break;
			case 2:
				Cube1.renderer.material.mainTexture = walltex_2;
				break;
			case 3:
				Cube1.renderer.material.mainTexture = walltex_3;
				break;
			case 4:
				Cube1.renderer.material.mainTexture = walltex_4;
				break;
			case 5:
				Cube1.renderer.material.mainTexture = walltex_5;
				break;
			case 6:
				Cube1.renderer.material.mainTexture = walltex_6;
				break;
			default:
				Cube1.renderer.material.mainTexture = null;
				break;
		}
	}
}
