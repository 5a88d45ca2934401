/*
 * Schedules a looping main track, one-shot musical events and transitions on a fixed beat grid,
 * and plays sound effects through the component's audio source. Update advances a static
 * heartbeat, starts the intro once, and switches clips when a flag armed by PlayTrackEvent or a
 * clip's cue point comes due. Each switch fires offset seconds early. PlayMusic loops a clip,
 * while PlayBreak and PlayTransition play once and set a cue point one interval before their end
 * so that the next clip starts on time. Playback pitch follows GameEngine.game_speed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AudioController_v1 : MonoBehaviour
{
	public static AudioController_v1 instance;

	/// <summary>
	/// Static copy of Time.time, refreshed at the start of every Update.
	/// </summary>
	public static float current_time;

	/// <summary>
	/// Time at which the current one-shot clip hands over: its end minus one heartbeat_interval.
	/// </summary>
	public static float track_cue_point;

	/// <summary>
	/// Lead time. Clip switches fire once current_time reaches the beat or cue point minus this
	/// value, which the constructor sets to 0.02 s.
	/// </summary>
	private float offset;

	/// <summary>
	/// Length of one grid step in seconds. Update adds it to next_heartbeat each time a beat
	/// passes.
	/// </summary>
	public static float heartbeat_interval = 0.4445f;

	public static float next_heartbeat = 0.4445f;

	public static int audio_enabled;

	public static int audio_loaded;

	private int audio_initialized;

	private string current_audio_set;

	private int current_audio_set_ID;

	private string next_audio_set;

	private int next_audio_set_ID;

	private AudioClip track;

	private AudioClip break_1;

	private AudioClip break_2;

	private AudioClip build_1;

	private AudioClip build_2;

	private AudioClip fill_1;

	private AudioClip fill_2;

	private AudioClip chase;

	private AudioClip death;

	private AudioClip transition;

	private AudioClip countdown;

	private AudioClip enemy_explosion_sfx;

	public AudioClip intro;

	public static int intro_played;

	private int intro_playing;

	private int intro_complete;

	private float track_duration;

	private int track_ready;

	private int track_event_ready;

	private int track_event_playing;

	private int transition_ready;

	private int transition_playing;

	private AudioClip prev_track;

	private AudioClip current_track;

	private AudioClip next_track;

	private int break_playing;

	public AudioClip player_spawn_sfx;

	public AudioClip enemy_spawn_sfx;

	public AudioClip thrust_sfx;

	public AudioClip rotate_sfx;

	public AudioClip fire_sfx;

	public AudioClip teleport_sfx;

	public AudioClip player_explosion_sfx;

	public AudioClip enemy_fire_sfx;

	public AudioClip warp_hit_sfx;

	public AudioClip pickup_sfx;

	public AudioClip player_shield_sfx;

	public AudioClip explosion_sfx;

	public AudioClip enemy_hit_sfx;

	public AudioClip beam_scan_sfx;

	public AudioClip game_over_sfx;

	private int explosion_count;

	private float explosion_timeout;

	public virtual void Awake()
	{
		if (!instance)
			instance = (AudioController_v1)UnityEngine.Object.FindObjectOfType(typeof(AudioController_v1));
		print("init" + name);
	}

	public virtual void OnApplicationQuit()
	{
		instance = null;
	}

	public AudioController_v1()
	{
		offset = 0.02f;
		current_audio_set = "Audio_1";
		current_audio_set_ID = 1;
		next_audio_set = string.Empty;
	}

	public virtual void Start()
	{
		audio_enabled = 1;
		// Enables scheduling in Update and places the first beat one interval from now.
		InitHeartbeat();
	}

	public virtual void InitHeartbeat()
	{
		next_heartbeat = Time.time + heartbeat_interval;
	}

	public virtual void InitAudio(object audio_set_ID)
	{
		Debug.Log("InitAudio " + audio_set_ID);
	}

	public virtual void PlayMusic(AudioClip track_name)
	{
		current_track = track_name;
		Debug.Log("PLAYING TRACK: " + track_name.name);
		iPhone_Console.output.DisplayMsg("TRACK " + track_name.name);
		track_event_playing = 0;
		track_ready = 1;
		audio.clip = track_name;
		audio.loop = true;
		// track_event_playing has already been cleared here, so the cue-point branch in Update
		// stops firing; the clip then loops until another event replaces it.
		audio.Play();
	}

	public virtual void PlayBreak(AudioClip track_name)
	{
		current_track = track_name;
		Debug.Log("PLAYING TRACK: " + track_name.name);
		iPhone_Console.output.DisplayMsg("TRACK " + track_name.name);
		track_event_ready = 0;
		track_event_playing = 1;
		audio.clip = track_name;
		// Unlike PlayMusic, this plays once and records a cue point one interval before the clip
		// ends, which Update uses to return to the main track.
		track_duration = Time.time + audio.clip.length;
		track_cue_point = track_duration - heartbeat_interval;
		audio.loop = false;
		audio.Play();
	}

	public virtual void PlayTransition(AudioClip track_name)
	{
		current_track = track_name;
		Debug.Log("PLAYING TRANSITION: " + track_name.name);
		iPhone_Console.output.DisplayMsg("TRACK " + track_name.name);
		track_event_ready = 0;
		// transition_playing makes Update treat the transition like the intro: at its cue point
		// the main track starts.
		transition_playing = 1;
		audio.clip = track_name;
		track_duration = Time.time + audio.clip.length;
		track_cue_point = track_duration - heartbeat_interval;
		audio.loop = false;
		audio.Play();
	}

	public virtual void Update()
	{
		// Every check below uses this one sample. The heartbeat advances by at most one interval
		// per frame, so after a frame longer than an interval it falls behind until later frames
		// catch up.
		current_time = Time.time;
		// One interval after the last beat, so the beats stay on the grid that the intro started on.
		if (current_time >= next_heartbeat)
			next_heartbeat = next_heartbeat + heartbeat_interval;
		// Pitch also changes the playback rate, so music and effects on this source speed up or
		// slow down with GameEngine.game_speed.
		audio.pitch = GameEngine.game_speed;
		if (audio_enabled == 1)
		{
			// intro_played is static and this class never resets it, so a new instance does not
			// replay the intro.
			if (intro_played == 0)
			{
				intro_played = 1;
				audio.clip = intro;
				track_duration = Time.time + audio.clip.length;
				// For example, a 10 s intro started at t=5 gives track_duration 15 and a cue point
				// of 14.5555, so the main track starts at about 14.5355.
				track_cue_point = track_duration - heartbeat_interval;
				audio.Play();
				intro_playing = 1;
			}
			// The intro or a transition gives way to the main track at its cue point.
			if ((intro_playing == 1 || transition_playing == 1) && !(current_time < track_cue_point - offset))
			{
				// All three flags are cleared before PlayMusic so that this branch fires only once
				// per intro or transition.
				Debug.Log(" ////////// INTRO ALMOST COMPLETE ///////////");
				intro_playing = 0;
				intro_complete = 0;
				transition_playing = 0;
				PlayMusic(track);
			}
			// A queued event waits for the upcoming beat, less offset. next_heartbeat has already
			// been advanced this frame, so it always lies ahead.
			if (track_event_ready == 1 && !(current_time < next_heartbeat - offset))
			{
				Debug.Log(" ////////// PLAYING NEXT TRACK ///////////");
				track_event_ready = 0;
				PlayBreak(next_track);
			}
			// Both queues share next_track, so the last event queued decides the clip. If both are
			// ready in the same frame, PlayTransition runs second and its clip is the one left
			// playing.
			if (transition_ready == 1 && !(current_time < next_heartbeat - offset))
			{
				Debug.Log(" ////////// PLAYING NEXT TRACK ///////////");
				transition_ready = 0;
				PlayTransition(next_track);
			}
			// Near a break's end the main track returns, or countdown loops instead when
			// GameEngine.data_shield_disabled is non-zero. PlayMusic clears track_event_playing,
			// which stops this branch repeating.
			if (track_event_playing == 1 && !(current_time < track_cue_point - offset))
			{
				Debug.Log(" ////////// SELECT NEXT TRACK ///////////");
				if (GameEngine.data_shield_disabled == 0)
					next_track = track;
				else
					next_track = countdown;
				PlayMusic(next_track);
			}
		}
		// Once three seconds pass with no new enemy explosion, the counter resets and the next
		// explosion can sound again.
		if (explosion_count >= 1 && !(current_time < explosion_timeout))
			explosion_count = 0;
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
		// Also clears audio_enabled, which halts all scheduling in Update until something sets it
		// back to 1, as Start does.
		audio_enabled = 0;
	}

	public virtual void PlayTrackEvent(object @event)
	{
		// Events are ignored while the intro plays. Otherwise the name chooses the clip and arms
		// either the event flag or the transition flag for the next beat, and unknown names change
		// nothing.
		if (intro_playing == 0)
		{
			if (RuntimeServices.EqualityOperator(@event, "break_1"))
			{
				next_track = break_1;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "break_2"))
			{
				next_track = break_2;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "build_1"))
			{
				next_track = build_1;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "build_2"))
			{
				next_track = build_2;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "fill_1"))
			{
				next_track = fill_1;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "fill_2"))
			{
				next_track = fill_2;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "chase"))
			{
				next_track = chase;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "death"))
			{
				next_track = death;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "countdown"))
			{
				next_track = countdown;
				track_event_ready = 1;
			}
			else if (RuntimeServices.EqualityOperator(@event, "transition"))
			{
				next_track = transition;
				transition_ready = 1;
			}
		}
	}

	public virtual void FireSFX()
	{
		audio.PlayOneShot(fire_sfx);
	}

	public virtual void TeleportSFX()
	{
		audio.PlayOneShot(teleport_sfx);
	}

	public virtual void PlayerExplosionSFX()
	{
		audio.PlayOneShot(player_explosion_sfx);
	}

	public virtual void PickupSFX()
	{
		audio.PlayOneShot(pickup_sfx);
	}

	public virtual void PlayerSpawnSFX()
	{
		audio.PlayOneShot(player_spawn_sfx);
	}

	public virtual void ExplosionSFX()
	{
		audio.PlayOneShot(explosion_sfx);
	}

	public virtual void EnemyHitSFX()
	{
		audio.PlayOneShot(enemy_hit_sfx);
	}

	public virtual void PlayerShieldSFX()
	{
		audio.PlayOneShot(player_shield_sfx);
	}

	public virtual void EnemySpawnSFX()
	{
		audio.PlayOneShot(enemy_spawn_sfx);
	}

	public virtual void EnemyFireSFX()
	{
		audio.PlayOneShot(enemy_fire_sfx);
	}

	public virtual void WarpHitSFX()
	{
		audio.PlayOneShot(warp_hit_sfx);
	}

	public virtual void EnemyExplosionSFX()
	{
		// Plays only when audio_initialized is 1. Each call counts and pushes the timeout to three
		// seconds from now, but only the first call in a burst plays, so overlapping explosions
		// give a single sound.
		if (audio_initialized == 1)
		{
			explosion_count = explosion_count + 1;
			if (explosion_count == 1)
				audio.PlayOneShot(enemy_explosion_sfx);
			explosion_timeout = Time.time + 3;
		}
	}

	public virtual void BeamScanSFX()
	{
		audio.PlayOneShot(beam_scan_sfx);
	}

	public virtual void GameOverSFX()
	{
		audio.PlayOneShot(game_over_sfx);
	}

	public virtual void Main()
	{
	}
}
