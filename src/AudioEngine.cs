/*
 * Drives a music player that starts an intro on the beat kept by AudioController and replaces each
 * clip at its end with one chosen shortly before. Update reads the shared heartbeat every frame.
 * It picks the next clip once within one heartbeat_interval of the current clip's end, then starts
 * it on the first beat, less 0.01 s, at or after that end. SelectNextTrack chooses from
 * GameEngine.current_life_time and random rolls, and PlayTrackEvent can force countdown onto the
 * next beat.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AudioEngine : MonoBehaviour
{
	public static AudioEngine instance;

	public AudioClip intro;

	public AudioClip countdown;

	private int intro_played;

	public AudioClip track_1;

	public AudioClip track_2;

	public AudioClip track_3;

	public AudioClip track_4;

	private float track_duration;

	private int track_ready;

	public AudioClip break_1;

	public AudioClip break_2;

	public AudioClip break_3;

	public AudioClip break_4;

	public AudioClip loop_transition;

	private AudioClip next_track;

	private int next_track_num;

	private AudioClip current_track;

	private int current_track_num;

	private float current_time;

	private float next_heartbeat;

	public virtual void Awake()
	{
		if (!instance)
			instance = (AudioEngine)UnityEngine.Object.FindObjectOfType(typeof(AudioEngine));
		print("init" + name);
	}

	public virtual void OnApplicationQuit()
	{
		instance = null;
	}

	public AudioEngine()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		current_time = Time.time;
		next_heartbeat = AudioController.next_heartbeat;
		audio.pitch = GameEngine.game_speed;
		// The intro waits for the first beat. next_track is preset to track_1, but SelectNextTrack
		// replaces it one interval before the intro ends.
		if (intro_played == 0 && !(current_time < next_heartbeat - 0.01f))
		{
			intro_played = 1;
			audio.clip = intro;
			audio.loop = true;
			next_track = track_1;
			next_track_num = 1;
			audio.Play();
			track_duration = Time.time + audio.clip.length;
		}
		// For example, a clip ending at 23 with a 0.5 s interval has its successor chosen at 22.5.
		// track_ready then blocks a second selection.
		if (track_ready == 0 && !(current_time < track_duration - AudioController.heartbeat_interval))
		{
			SelectNextTrack();
			track_ready = 1;
		}
		// A switch needs both the clip's end and the next beat, so clips change only on the grid.
		if (!(current_time < track_duration))
		{
			if (track_ready == 1 && !(current_time < next_heartbeat - 0.01f))
			{
				track_ready = 0;
				PlayMusic(next_track, next_track_num);
			}
		}
	}

	public virtual void PlayMusic(AudioClip track_name, int track_num)
	{
		Debug.Log("PLAYING TRACK: " + track_num);
		audio.clip = track_name;
		audio.Play();
		current_track = track_name;
		current_track_num = track_num;
		track_duration = Time.time + audio.clip.length;
		// Resetting track_ready lets the next selection happen one interval before this clip ends.
		track_ready = 0;
	}

	public virtual void PauseMusic()
	{
		audio.Pause();
	}

	public virtual void ResumeMusic()
	{
		audio.Play();
	}

	public virtual void StopMusic()
	{
		audio.Stop();
	}

	public virtual void SelectNextTrack()
	{
		Debug.Log("SELECT NEXT TRACK");
		Debug.Log("GameEngine.instance.current_life_time " + GameEngine.current_life_time);
		if (GameEngine.data_shield_disabled == 0)
		{
			// Range(1, 100) on ints gives 1..99, so 95 of the 99 rolls pick a main track by
			// lifetime and 4 pick a break.
			int roll = UnityEngine.Random.Range(1, 100);
			Debug.Log("GameEngine.instance.current_life_time " + GameEngine.current_life_time);
			if (roll <= 95)
			{
				// A lifetime of 20 or less gives track_1, 21..40 gives track_2, 41..60 gives
				// track_3, and 61 or more gives track_4.
				if (!(GameEngine.current_life_time > 20))
				{
					next_track = track_1;
					next_track_num = 1;
				}
				if (!(GameEngine.current_life_time < 21) && !(GameEngine.current_life_time > 40))
				{
					next_track = track_2;
					next_track_num = 2;
				}
				if (!(GameEngine.current_life_time < 41) && !(GameEngine.current_life_time > 60))
				{
					next_track = track_3;
					next_track_num = 3;
				}
				if (!(GameEngine.current_life_time < 61))
				{
					next_track = track_4;
					next_track_num = 4;
				}
			}
			else
			{
				// Range(1,5) returns 1..4, one of the four breaks.
				int break_num = UnityEngine.Random.Range(1, 5);
				if (break_num == 1)
				{
					next_track = break_1;
					next_track_num = 1;
				}
				else if (break_num == 2)
				{
					next_track = break_2;
					next_track_num = 2;
				}
				else if (break_num == 3)
				{
					next_track = break_3;
					next_track_num = 3;
				}
				else if (break_num == 4)
				{
					next_track = break_4;
					next_track_num = 4;
				}
			}
		}
		else
		{
			// While the data shield is disabled, track_4 is chosen every time.
			next_track = track_4;
			next_track_num = 4;
		}
	}

	public virtual void PlayTrackEvent(object @event)
	{
		// Both recognised events queue countdown. Any other value keeps the previous next_track
		// but still arms the switch.
		if (RuntimeServices.EqualityOperator(@event, "countdown"))
		{
			next_track = countdown;
			next_track_num = 1;
		}
		else if (RuntimeServices.EqualityOperator(@event, "complete"))
		{
			next_track = countdown;
			next_track_num = 1;
		}
		track_ready = 1;
		// A zero duration already satisfies the end-of-clip test, so the queued clip starts on the
		// next beat.
		track_duration = 0;
	}

	public virtual void Main()
	{
	}
}
