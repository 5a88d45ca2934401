/*
 * Holds the clip library: arrays of tracks and breaks plus named death, countdown, transition,
 * stutter, fill, build, hit and sample clips, reached through the static clips field. Awake also
 * reports loading progress when a loading screen exists, and Kill destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class Audio_Samples : MonoBehaviour
{
	public static Audio_Samples clips;

	public float heartbeat_interval;

	public AudioClip[] track;

	/// <summary>
	/// Fixed counts kept apart from the arrays' actual lengths.
	/// </summary>
	public static int num_tracks = 18;

	public AudioClip[] breaks;

	public static int num_breaks = 6;

	public AudioClip death_1;

	public AudioClip death_2;

	public AudioClip countdown_1;

	public AudioClip countdown_2;

	public AudioClip transition_1;

	public AudioClip transition_2;

	public AudioClip stutter_1;

	public AudioClip stutter_2;

	public AudioClip fill_1;

	public AudioClip fill_2;

	public AudioClip fill_3;

	public AudioClip fill_4;

	public AudioClip fill_5;

	public AudioClip build_1;

	public AudioClip build_2;

	public AudioClip hit_fx_1;

	public AudioClip hit_fx_2;

	public AudioClip hit_fx_3;

	public AudioClip melody;

	public AudioClip sample_1;

	public AudioClip sample_2;

	public AudioClip sample_3;

	public AudioClip sample_4;

	public AudioClip sample_5;

	public AudioClip sample_6;

	public virtual void Awake()
	{
		if (!clips)
			clips = (Audio_Samples)UnityEngine.Object.FindObjectOfType(typeof(Audio_Samples));
		print("init" + name);
		// Each Audio_Samples that wakes while a loading screen exists adds one to its progress and
		// clears load_game_continue.
		if (UI_Load_New_Game.instance)
		{
			UI_Load_New_Game.load_game_progress = UI_Load_New_Game.load_game_progress + 1;
			UI_Load_New_Game.load_game_continue = 0;
		}
	}

	public virtual void OnApplicationQuit()
	{
		clips = null;
	}

	public virtual void Start()
	{
	}

	public virtual void Kill()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
