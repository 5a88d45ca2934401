/*
 * Plays a looping menu track and turns its frequency spectrum into bar heights and a camera zoom
 * pulse. Awake stores the first instance found and allocates the 128-bin spectrum buffer, and
 * Start caches the bar transforms and starts the clip. Each Update then refills that buffer from
 * the listener, scales every bar from its own bin and picks the field of view from one bass bin.
 * The buffer has to exist before the first Update, and Awake guarantees this because it runs
 * before Start and Update.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioController_Menu : MonoBehaviour
{
	public static AudioController_Menu instance;

	public Camera _Camera;

	public AudioSource _AudioSource;

	public AudioListener _AudioListener;

	public AudioClip mp3_track;

	public virtual void Awake()
	{
		// Keeps the first instance: a later Awake searches only while instance is empty, and
		// OnApplicationQuit clears it.
		if (!instance)
			instance = (AudioController_Menu)UnityEngine.Object.FindObjectOfType(typeof(AudioController_Menu));
		print("init" + name);
		InitializeSpectrumData();
	}

	public virtual void OnApplicationQuit()
	{
		instance = null;
	}

	public float bass_pulse_threshold;

	public int bass_pulse_frequency;

	public float mid_pulse_threshold;

	public int mid_pulse_frequency;

	public float high_pulse_threshold;

	public int high_pulse_frequency;

	private int channel;

	private int numSamples;

	private float[] snapshot_0;

	private float[] snapshot_1;

	private float[] snapshot_2;

	private float[] snapshot_3;

	private float[] avg_snapshot;

	private int snapshot_ID;

	private float[] spectrum_block;

	private float loudness;

	public AudioController_Menu()
	{
		bass_pulse_threshold = 0.35f;
		bass_pulse_frequency = 2;
		mid_pulse_threshold = 0.25f;
		mid_pulse_frequency = 3;
		high_pulse_threshold = 0.125f;
		high_pulse_frequency = 4;
		channel = 1;
		numSamples = 128;
	}

	public GameObject[] bars;

	private Transform[] barTransforms;

	public Material BarMaterial;

	public virtual void Start()
	{
		// The array has six fixed slots and Update scales every slot, so the bars array is
		// expected to hold exactly six objects.
		barTransforms = new Transform[6];
		for (int i = 0; i < bars.Length; i++)
			barTransforms[i] = bars[i].transform;
		_AudioSource.clip = mp3_track;
		_AudioSource.loop = true;
		_AudioSource.Play();
	}

	public virtual void Update()
	{
		SpectrumData();
		if (spectrum_block.Length > 0)
		{
			// Each bar targets its bin times 10, clamped to 0.25..3, so a bin of 0.05 gives a
			// height of 0.5. A lerp factor of 35 × deltaTime closes about 0.58 of the gap per
			// frame at 60 fps.
			for (int i = 0; i < barTransforms.Length; i++)
				barTransforms[i].localScale = new Vector3(barTransforms[i].localScale.x, Mathf.Lerp(barTransforms[i].localScale.y, Mathf.Clamp(spectrum_block[i] * 10, 0.25f, 3.0f), 35.0f * Time.deltaTime), barTransforms[i].localScale.z);
			// Bin 2 at or above 0.35 narrows Camera.main to 55 degrees for that frame, and
			// anything lower puts it back to 60.
			if (!(spectrum_block[bass_pulse_frequency] < bass_pulse_threshold))
				Camera.main.fieldOfView = 55;
			else
				Camera.main.fieldOfView = 60;
		}
	}

	public virtual void InitializeSpectrumData()
	{
		spectrum_block = new float[numSamples];
	}

	public virtual void SpectrumData()
	{
		if (_AudioSource)
		{
			// Fills spectrum_block in place from channel 1 using a Blackman window. Unity requires
			// a power-of-two length from 64 to 8192, which 128 meets.
			AudioListener.GetSpectrumData(spectrum_block, channel, FFTWindow.Blackman);
			loudness = 0;
			// loudness is the sum of the lowest eight bins, clamped to 0..1.
			for (int i = 0; i < 8; i++)
				loudness += spectrum_block[i];
			loudness = Mathf.Clamp(loudness, 0, 1.0f);
		}
	}

	public virtual void Main()
	{
		// Main swaps in a 64-bin buffer, and Update then reads bins 0..5 and the bass bin from
		// that smaller array.
		spectrum_block = new float[64];
	}
}
