/*
 * Drives the game's music and sound effects from one MonoBehaviour reached through the static
 * instance. Gameplay code calls the trigger and SFX methods. One-shot effects play at once, while
 * fills, track switches and echoes are stored in fields and released by Update just before the
 * next heartbeat so they land on the beat. Music sequences are coroutines that swap the looping
 * clip on _AudioSource, wait, then return to a track chosen from GameEngine.bonus; KillSequence
 * stops the others first so one sequence owns the source. A run of enemy explosions also briefly
 * lowers game speed, which Update restores once the run times out.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections;

[System.Serializable]
public class AudioController : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake by searching the scene when still null, and cleared in OnApplicationQuit.
	/// </summary>
	public static AudioController instance;
	public AudioSource _AudioSource;
	/// <summary>
	/// Seconds between beats; InitHeartbeat replaces it with the sample set's interval when bundled
	/// music is used.
	/// </summary>
	public static float heartbeat_interval = 0.4445f;
	/// <summary>
	/// Time of the coming beat; Update moves it forward by heartbeat_interval each time Time.time
	/// reaches it.
	/// </summary>
	public static float next_heartbeat = 0.4445f;
	public static float start_time;
	public static float current_time;
	public static float track_cue_point;
	/// <summary>
	/// Queued events fire this many seconds before next_heartbeat rather than on it.
	/// </summary>
	private float offset;
	public static int intro_ready = 1;
	public static int audio_enabled;
	public static int audio_loaded;
	private int audio_initialized;
	public AudioClip intro;
	public AudioClip ambient;
	public AudioClip[] mp3_tracks;
	/// <summary>
	/// Playback position in seconds that death, transition, shield and break sequences resume into
	/// when they return to a gameplay track.
	/// </summary>
	public float track_time;
	public static int intro_played;
	/// <summary>
	/// Set while the intro clip plays; TriggerSFX and AudioDeath do nothing while it is 1.
	/// </summary>
	private int intro_playing;
	private int sfx_ready;
	/// <summary>
	/// Set with next_event by MultiplierIncrease; Update clears it and plays next_event near the
	/// next beat.
	/// </summary>
	private int track_event_ready;
	private int sequence_ready;
	private int sequence_playing;
	private string prev_sequence;
	private AudioClip prev_track;
	private AudioClip current_track;
	private AudioClip next_track;
	private string next_sfx;
	private AudioClip next_event;
	public AudioClip modem_sfx;
	public AudioClip achievement_sfx;
	public AudioClip player_spawn_sfx;
	public AudioClip enemy_spawn_sfx;
	public AudioClip thrust_sfx;
	public AudioClip rotate_sfx;
	public AudioClip fire_sfx;
	public AudioClip teleport_sfx;
	public AudioClip player_explosion_sfx;
	public AudioClip enemy_fire_sfx;
	public AudioClip enemy_explosion_sfx;
	public AudioClip warp_hit_sfx;
	public AudioClip pickup_sfx;
	public AudioClip player_shield_sfx;
	public AudioClip explosion_sfx;
	public AudioClip enemy_hit_sfx;
	public AudioClip hit_shield_sfx;
	public AudioClip beam_scan_sfx;
	public AudioClip level_scan_sfx;
	public AudioClip game_over_sfx;
	public AudioClip servo_sfx;
	public AudioClip system_admin_vo_1;
	public AudioClip system_admin_vo_2;
	public AudioClip system_admin_vo_3;
	public AudioClip system_admin_vo_4;
	public AudioClip system_admin_vo_5;
	/// <summary>
	/// Count of echo repeats still to play for next_echo; Update plays one per beat until it
	/// reaches zero.
	/// </summary>
	private int echo_count;
	private string next_echo;
	private float echo_volume;
	/// <summary>
	/// Counts enemy explosions in the current run; EnemyExplosionSFX raises it and Update resets it
	/// once explosion_timeout passes.
	/// </summary>
	private int explosion_count;
	private float explosion_timeout;
	/// <summary>
	/// Marks that the slow motion came from an explosion run, so Update only restores speed it
	/// lowered itself.
	/// </summary>
	private int explosion_slow_motion;
	public AudioClip[] track;
	public AudioClip[] breaks;
	private AudioClip death_1;
	private AudioClip death_2;
	private AudioClip countdown_1;
	private AudioClip countdown_2;
	private AudioClip transition_1;
	private AudioClip transition_2;
	private AudioClip stutter_1;
	private AudioClip stutter_2;
	private AudioClip fill_1;
	private AudioClip fill_2;
	private AudioClip fill_3;
	private AudioClip fill_4;
	private AudioClip fill_5;
	private AudioClip build_1;
	private AudioClip build_2;
	private AudioClip hit_fx_1;
	private AudioClip hit_fx_2;
	private AudioClip hit_fx_3;
	private AudioClip melody;
	private AudioClip sample_1;
	private AudioClip sample_2;
	private AudioClip sample_3;
	private AudioClip sample_4;
	private AudioClip sample_5;
	private AudioClip sample_6;
	
	public AudioController()
	{
		this.offset = 0.02f;
		this.prev_sequence = string.Empty;
		this.next_sfx = string.Empty;
		this.next_echo = string.Empty;
	}
	
	/// <summary>
	/// If another AudioController is already in instance, this one keeps it and does not replace
	/// it.
	/// </summary>
	public void Awake()
	{
		if (!instance)
		{
			instance = (AudioController) UnityEngine.Object.FindObjectOfType(typeof(AudioController));
		}
		print("init" + this.name);
		// Sample clips are set up only when iPod music is off.
		if (Player_Profile.ipod_music_enabled == 0)
		{
			this.InitSamples();
		}
	}
	
	public void OnApplicationQuit()
	{
		instance = null;
	}
	
	/// <summary>
	/// With bundled music the beat interval comes from the sample set and the intro starts; with
	/// iPod music no sequence starts and the default interval is restored.
	/// </summary>
	public void InitHeartbeat()
	{
		if (Player_Profile.ipod_music_enabled == 0)
		{
			heartbeat_interval = Audio_Samples.clips.heartbeat_interval;
			this.StartCoroutine("IntroSequence");
		}
		else
		{
			heartbeat_interval = 0.4445f;
		}
	}
	
	public void InitSamples()
	{
		Debug.Log("InitSmaples");
		// Copies the sample set's clips into local arrays; num_tracks and num_breaks must not
		// exceed the lengths of the source arrays or indexing throws.
		this.track = new AudioClip[Audio_Samples.num_tracks];
		int i = 0;
		while (i < Audio_Samples.num_tracks)
		{
			this.track[i] = Audio_Samples.clips.track[i];
			i++;
		}
		this.breaks = new AudioClip[Audio_Samples.num_breaks];
		i = 0;
		while (i < Audio_Samples.num_breaks)
		{
			this.breaks[i] = Audio_Samples.clips.breaks[i];
			i++;
		}
		this.death_1 = Audio_Samples.clips.death_1;
		this.death_2 = Audio_Samples.clips.death_2;
		this.countdown_1 = Audio_Samples.clips.countdown_1;
		this.countdown_2 = Audio_Samples.clips.countdown_2;
		this.transition_1 = Audio_Samples.clips.transition_1;
		this.transition_2 = Audio_Samples.clips.transition_2;
		this.stutter_1 = Audio_Samples.clips.stutter_1;
		this.stutter_2 = Audio_Samples.clips.stutter_2;
		this.fill_1 = Audio_Samples.clips.fill_1;
		this.fill_2 = Audio_Samples.clips.fill_2;
		this.fill_3 = Audio_Samples.clips.fill_3;
		this.fill_4 = Audio_Samples.clips.fill_4;
		this.fill_5 = Audio_Samples.clips.fill_5;
		this.build_1 = Audio_Samples.clips.build_1;
		this.build_2 = Audio_Samples.clips.build_2;
		this.hit_fx_1 = Audio_Samples.clips.hit_fx_1;
		this.hit_fx_2 = Audio_Samples.clips.hit_fx_2;
		this.hit_fx_3 = Audio_Samples.clips.hit_fx_3;
		this.melody = Audio_Samples.clips.melody;
		this.sample_1 = Audio_Samples.clips.sample_1;
		this.sample_2 = Audio_Samples.clips.sample_2;
		this.sample_3 = Audio_Samples.clips.sample_3;
		this.sample_4 = Audio_Samples.clips.sample_4;
		this.sample_5 = Audio_Samples.clips.sample_5;
		this.sample_6 = Audio_Samples.clips.sample_6;
	}
	
	public void AmbientSequence()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = ambient;
		this._AudioSource.Play();
		this.current_track = this._AudioSource.clip;
	}
	
	/// <summary>
	/// Plays the intro once, blocks queued SFX through intro_playing for the wait, then hands over
	/// to the first looping track.
	/// </summary>
	public IEnumerator IntroSequence()
	{
		this._AudioSource.loop = false;
		this._AudioSource.clip = intro;
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = intro;
		this.intro_playing = 1;
		yield return new WaitForSeconds(7.112f);
		this.intro_playing = 0;
		this.StartCoroutine("TrackSequence_1");
	}
	
	public void TrackSequence_1()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = this.track[0];
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = this._AudioSource.clip;
	}
	
	public void TrackSequence_2()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = this.track[1];
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = this._AudioSource.clip;
	}
	
	public void TrackSequence_3()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = this.track[2];
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = this._AudioSource.clip;
	}
	
	public void TrackSequence_4()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = this.track[3];
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = this._AudioSource.clip;
	}
	
	/// <summary>
	/// Clearing audio_enabled first keeps Update from restarting current_track after the sequences
	/// are stopped.
	/// </summary>
	public void GameOverAudio()
	{
		audio_enabled = 0;
		if (Player_Profile.ipod_music_enabled == 0)
		{
			this.KillSequence();
		}
		this._AudioSource.loop = true;
		this._AudioSource.clip = ambient;
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = ambient;
		this.GameOverSFX();
	}
	
	/// <summary>
	/// Runs every frame: keeps the beat clock, ties music pitch to game speed, releases queued
	/// events and ends explosion slow motion.
	/// </summary>
	public void Update()
	{
		current_time = Time.time;
		// Because the beat moves forward before the checks below, a queued event can only fire in
		// a frame that falls within offset seconds before a beat; for example with next_heartbeat
		// 10.0 it fires between 9.98 and 10.0.
		if (!(current_time < next_heartbeat))
		{
			next_heartbeat = current_time + heartbeat_interval;
		}
		// Pitch follows game speed, so slow motion also slows and lowers the music.
		this._AudioSource.pitch = GameEngine.game_speed;
		if (Player_Profile.ipod_music_enabled == 0)
		{
			if (audio_enabled == 1)
			{
				// Restarts current_track whenever the source has stopped, which is why StopMusic
				// and GameOverAudio clear audio_enabled.
				if (!this._AudioSource.isPlaying)
				{
					this._AudioSource.clip = this.current_track;
					this._AudioSource.Play();
				}
			}
			if (this.track_event_ready == 1)
			{
				if (!(current_time < (next_heartbeat - this.offset)))
				{
					this.track_event_ready = 0;
					this.PlayTrackEvent(this.next_event);
				}
			}
			if (this.sfx_ready == 1)
			{
				if (!(current_time < (next_heartbeat - this.offset)))
				{
					this.sfx_ready = 0;
					this.PlaySFXEvent(this.next_sfx);
				}
			}
			// Trace after PickupSFX: count 2 becomes 1 and volume 0.5 becomes 0.375 for the first
			// echo; on the next beat count becomes 0 and volume is set back to 0.5 for the last
			// echo.
			if (this.echo_count > 0)
			{
				if (!(current_time < (next_heartbeat - this.offset)))
				{
					this.echo_count--;
					if (this.echo_count == 0)
					{
						this.echo_volume = 0.5f;
					}
					else
					{
						this.echo_volume *= 0.75f;
					}
					if (this.next_echo == "enemy_explosion")
					{
						this.audio.PlayOneShot(this.enemy_explosion_sfx, this.echo_volume);
					}
					else
					{
						if (this.next_echo == "pickup")
						{
							this.audio.PlayOneShot(this.pickup_sfx, this.echo_volume);
						}
					}
				}
			}
		}
		// Explosion slow motion ends only after no new explosion has extended explosion_timeout,
		// and only when GameEngine is not in its own slow motion.
		if (this.explosion_count >= 1)
		{
			if (!(current_time < this.explosion_timeout))
			{
				this.explosion_count = 0;
				if (GameEngine.slow_motion == 0)
				{
					if (this.explosion_slow_motion == 1)
					{
						GameEngine.instance.PlayerMsg("AUTO.EXE / SLOW_MOTION");
						this.explosion_slow_motion = 0;
						GameEngine.game_speed = 1f;
						Time.timeScale = GameEngine.game_speed;
					}
				}
			}
		}
	}
	
	public void PauseMusic()
	{
		this.BeamScanSFX();
	}
	
	public void ResumeMusic()
	{
		this.HitShieldSFX();
	}
	
	/// <summary>
	/// Clearing audio_enabled keeps Update from restarting current_track on the next frame.
	/// </summary>
	public void StopMusic()
	{
		this.audio.Stop();
		audio_enabled = 0;
	}
	
	/// <summary>
	/// The name is only stored here; Update passes it to PlaySFXEvent near the next beat, and a
	/// second call before then replaces the first.
	/// </summary>
	public void TriggerSFX(object sfx)
	{
		if (this.intro_playing == 0)
		{
			this.next_sfx = (string) RuntimeServices.Coerce(sfx, typeof(string));
			this.sfx_ready = 1;
		}
	}
	
	/// <summary>
	/// fill_A and fill_B each pick one of three clips with equal chance from Range(0, 3), which
	/// returns 0 to 2; verse plays the melody, and any other name plays nothing.
	/// </summary>
	public void PlaySFXEvent(object next_sfx)
	{
		if (Player_Profile.ipod_music_enabled == 0)
		{
			if (RuntimeServices.EqualityOperator(next_sfx, "fill_A"))
			{
				int choice = UnityEngine.Random.Range(0, 3);
				if (choice == 0)
				{
					this.audio.PlayOneShot(this.fill_1);
				}
				else
				{
					if (choice == 1)
					{
						this.audio.PlayOneShot(this.stutter_1);
					}
					else
					{
						if (choice == 2)
						{
							this.audio.PlayOneShot(this.stutter_2);
						}
					}
				}
			}
			else
			{
				if (RuntimeServices.EqualityOperator(next_sfx, "fill_B"))
				{
					int choice = UnityEngine.Random.Range(0, 3);
					if (choice == 0)
					{
						this.audio.PlayOneShot(this.fill_1);
					}
					else
					{
						if (choice == 1)
						{
							this.audio.PlayOneShot(this.fill_2);
						}
						else
						{
							if (choice == 2)
							{
								this.audio.PlayOneShot(this.fill_3);
							}
						}
					}
				}
				else
				{
					if (RuntimeServices.EqualityOperator(next_sfx, "verse"))
					{
						this.audio.PlayOneShot(this.melody);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the coroutine for the named event; names other than the five listed start nothing.
	/// </summary>
	public void TriggerTrackEvent(object @event)
	{
		Debug.Log("TRIGGER TRACK EVENT " + @event);
		if (Player_Profile.ipod_music_enabled == 0)
		{
			if (RuntimeServices.EqualityOperator(@event, "death"))
			{
				this.StartCoroutine("AudioDeath");
			}
			else
			{
				if (RuntimeServices.EqualityOperator(@event, "countdown"))
				{
					this.StartCoroutine("CountdownSequence");
				}
				else
				{
					if (RuntimeServices.EqualityOperator(@event, "transition"))
					{
						this.StartCoroutine("TransitionSequence");
					}
					else
					{
						if (RuntimeServices.EqualityOperator(@event, "break"))
						{
							this.StartCoroutine("BreakSequence");
						}
						else
						{
							if (RuntimeServices.EqualityOperator(@event, "shield_death"))
							{
								this.StartCoroutine("ShieldSequence");
							}
						}
					}
				}
			}
			// StartCoroutine runs the started routine up to its first yield before returning, so
			// for a death event current_track is already the death clip when it is copied here.
			this.prev_track = this.current_track;
		}
	}
	
	/// <summary>
	/// Switches straight to the looping clip without KillSequence, so a pending sequence coroutine
	/// can still switch the clip later.
	/// </summary>
	public void PlayTrackEvent(AudioClip next_event)
	{
		if (Player_Profile.ipod_music_enabled == 0)
		{
			this._AudioSource.clip = next_event;
			this._AudioSource.loop = true;
			this._AudioSource.Play();
			start_time = Time.time;
		}
	}
	
	/// <summary>
	/// Queues a track switch for the next beat and plays a random sample at once, only while no
	/// countdown runs and the player ship is alive.
	/// </summary>
	public void MultiplierIncrease()
	{
		if (GameEngine.countdown_active == 0)
		{
			if (GameEngine.player_ship_alive == 1)
			{
				this.track_event_ready = 1;
				// Index is floor(bonus * 0.75) + 5 read back through a string; for bonus 4 that is
				// 3 + 5, so track[8], and track must be at least that long.
				this.next_event = this.track[int.Parse(Convert.ToString(Mathf.Floor(GameEngine.bonus * 0.75f) + 5))];
				this.PlayRandomSample();
			}
		}
	}
	
	public IEnumerator AudioDeath()
	{
		// Nothing plays during the intro, with iPod music, or when no lives remain.
		if ((Player_Profile.ipod_music_enabled == 0) && (this.intro_playing == 0) && (GameEngine.lives > 0))
		{
			this.KillSequence();
			this._AudioSource.Stop();
			// Range(0, 100) gives 0 to 99, so values up to 75 pick death_1 76 times in 100.
			if (UnityEngine.Random.Range(0, 100) <= 75)
			{
				this._AudioSource.clip = this.death_1;
			}
			else
			{
				this._AudioSource.clip = this.death_2;
			}
			this._AudioSource.Play();
			this.current_track = this._AudioSource.clip;
			yield return new WaitForSeconds(3.556f);
			// After the death clip either the countdown takes over or the first track resumes at
			// track_time.
			if (GameEngine.countdown_active == 1)
			{
				this.StartCoroutine("CountdownSequence");
			}
			else
			{
				this._AudioSource.clip = this.track[0];
				this._AudioSource.time = this.track_time;
				this._AudioSource.loop = true;
				this._AudioSource.Play();
				start_time = Time.time;
				this.current_track = this._AudioSource.clip;
			}
		}
	}
	
	/// <summary>
	/// Loops countdown_1 after stopping every other sequence.
	/// </summary>
	public void CountdownSequence()
	{
		this.KillSequence();
		this._AudioSource.loop = true;
		this._AudioSource.clip = countdown_1;
		this.current_track = countdown_1;
		this._AudioSource.Play();
		start_time = Time.time;
	}
	
	/// <summary>
	/// Picks transition_1 in 76 of 100 rolls, then after the wait resumes track[floor(bonus *
	/// 0.75)] at track_time.
	/// </summary>
	public IEnumerator TransitionSequence()
	{
		this.KillSequence();
		this._AudioSource.loop = true;
		if (UnityEngine.Random.Range(0, 100) <= 75)
		{
			this._AudioSource.clip = transition_1;
		}
		else
		{
			this._AudioSource.clip = transition_2;
		}
		this._AudioSource.Play();
		start_time = Time.time;
		yield return new WaitForSeconds(7.112f);
		this._AudioSource.clip = this.track[int.Parse(Convert.ToString(Mathf.Floor(GameEngine.bonus * 0.75f)))];
		this._AudioSource.time = this.track_time;
		this._AudioSource.loop = true;
		this._AudioSource.Play();
		start_time = Time.time;
		this.current_track = this._AudioSource.clip;
	}
	
	/// <summary>
	/// Picks build_1 in 51 of 100 rolls; after the wait a running countdown takes over, otherwise
	/// track[floor(bonus * 0.75)] resumes at track_time.
	/// </summary>
	public IEnumerator ShieldSequence()
	{
		this.KillSequence();
		this._AudioSource.loop = true;
		if (UnityEngine.Random.Range(0, 100) <= 50)
		{
			this._AudioSource.clip = build_1;
		}
		else
		{
			this._AudioSource.clip = build_2;
		}
		this._AudioSource.Play();
		start_time = Time.time;
		yield return new WaitForSeconds(7.112f);
		if (GameEngine.countdown_active == 1)
		{
			this.StartCoroutine("CountdownSequence");
		}
		else
		{
			this._AudioSource.clip = this.track[int.Parse(Convert.ToString(Mathf.Floor(GameEngine.bonus * 0.75f)))];
			this._AudioSource.time = this.track_time;
			this._AudioSource.loop = true;
			this._AudioSource.Play();
			start_time = Time.time;
			this.current_track = this._AudioSource.clip;
		}
	}
	
	/// <summary>
	/// Only while the game runs and the ship is alive. current_track is not set to the break clip,
	/// so after the wait it still names the music played before the break and decides where to
	/// return.
	/// </summary>
	public IEnumerator BreakSequence()
	{
		if (GameEngine.game_over == 0)
		{
			if (GameEngine.player_ship_alive == 1)
			{
				this.BeamScanSFX();
				this.KillSequence();
				this._AudioSource.loop = true;
				// Range(0, 5) picks index 0 to 4, so breaks needs at least five clips.
				this._AudioSource.clip = this.breaks[UnityEngine.Random.Range(0, 5)];
				this._AudioSource.Play();
				start_time = Time.time;
				yield return new WaitForSeconds(1.777f);
				if ((this.current_track == this.intro)
					|| (this.current_track == this.death_1)
					|| (this.current_track == this.death_2))
				{
					this.StartCoroutine("TrackSequence_1");
				}
				else
				{
					if ((GameEngine.countdown_active == 1)
						|| (this.current_track == this.countdown_1)
						|| (this.current_track == this.countdown_2))
					{
						this.StartCoroutine("CountdownSequence");
					}
					else
					{
						// Picks one track above the transition and shield choice: floor(bonus *
						// 0.75) + 1, for bonus 4 that is track[4].
						this._AudioSource.clip = this.track[int.Parse(Convert.ToString(Mathf.Floor(GameEngine.bonus * 0.75f) + 1))];
						this._AudioSource.time = this.track_time;
						this._AudioSource.loop = true;
						this._AudioSource.Play();
						start_time = Time.time;
						this.current_track = this._AudioSource.clip;
					}
				}
			}
		}
	}
	
	public void PlayAmbient()
	{
		this._AudioSource.loop = true;
		this._AudioSource.clip = ambient;
		this._AudioSource.Play();
	}
	
	/// <summary>
	/// Stops the source and every named sequence so that a sequence still waiting cannot switch the
	/// clip after a newer one has started.
	/// </summary>
	public void KillSequence()
	{
		this._AudioSource.Stop();
		this.StopCoroutine("IntroSequence");
		this.StopCoroutine("TrackSequence_1");
		this.StopCoroutine("TrackSequence_2");
		this.StopCoroutine("TrackSequence_3");
		this.StopCoroutine("TrackSequence_4");
		this.StopCoroutine("CountdownSequence");
		this.StopCoroutine("TransitionSequence");
		this.StopCoroutine("BreakSequence");
		this.StopCoroutine("ShieldSequence");
		this.StopCoroutine("AudioDeath");
	}
	
	/// <summary>
	/// The beam scan sound always plays; a voice line plays only for numbers 1 to 5 with bundled
	/// music.
	/// </summary>
	public void SystemAdminVO(int vo_number)
	{
		this.BeamScanSFX();
		if (Player_Profile.ipod_music_enabled == 0)
		{
			switch (vo_number)
			{
				case 1:
					this.audio.PlayOneShot(this.system_admin_vo_1);
					break;
				case 2:
					this.audio.PlayOneShot(this.system_admin_vo_2);
					break;
				case 3:
					this.audio.PlayOneShot(this.system_admin_vo_3);
					break;
				case 4:
					this.audio.PlayOneShot(this.system_admin_vo_4);
					break;
				case 5:
					this.audio.PlayOneShot(this.system_admin_vo_5);
					break;
			}
		}
	}
	
	public void ServoSFX()
	{
		this.audio.PlayOneShot(this.servo_sfx);
	}
	
	public void ModemSFX()
	{
		this.audio.PlayOneShot(this.modem_sfx);
	}
	
	public void AchievementSFX()
	{
		this.audio.PlayOneShot(this.achievement_sfx);
	}
	
	public void FireSFX()
	{
		this.audio.PlayOneShot(this.fire_sfx);
	}
	
	public void ThrustSFX()
	{
		this.audio.PlayOneShot(this.thrust_sfx);
	}
	
	public void TeleportSFX()
	{
		this.audio.PlayOneShot(this.teleport_sfx);
	}
	
	public void PlayerExplosionSFX()
	{
		this.audio.PlayOneShot(this.player_explosion_sfx);
	}
	
	/// <summary>
	/// Arms two echoes of the pickup sound that Update plays on the following beats.
	/// </summary>
	public void PickupSFX()
	{
		this.audio.PlayOneShot(this.pickup_sfx);
		this.next_echo = "pickup";
		this.echo_volume = 0.5f;
		this.echo_count = 2;
	}
	
	public void PlayerSpawnSFX()
	{
		this.audio.PlayOneShot(this.player_spawn_sfx);
	}
	
	public void ExplosionSFX()
	{
		this.audio.PlayOneShot(this.explosion_sfx);
	}
	
	public void EnemyHitSFX()
	{
		this.audio.PlayOneShot(this.enemy_hit_sfx);
	}
	
	public void PlayerShieldSFX()
	{
		this.audio.PlayOneShot(this.player_shield_sfx);
	}
	
	public void EnemySpawnSFX()
	{
		this.audio.PlayOneShot(this.enemy_spawn_sfx);
	}
	
	public void EnemyFireSFX()
	{
		this.audio.PlayOneShot(this.enemy_fire_sfx);
	}
	
	public void WarpHitSFX()
	{
		this.audio.PlayOneShot(this.warp_hit_sfx);
	}
	
	/// <summary>
	/// Layers sounds by position in the run: first the explosion, second hit_fx_1, third a random
	/// sample, fourth hit_fx_2, fifth hit_fx_2 and hit_fx_3, sixth and later hit_fx_2 and a random
	/// sample.
	/// </summary>
	public void EnemyExplosionSFX()
	{
		this.explosion_count++;
		if (Player_Profile.ipod_music_enabled == 0)
		{
			if (this.explosion_count == 1)
			{
				this.audio.PlayOneShot(this.enemy_explosion_sfx);
			}
			if (this.explosion_count == 2)
			{
				this.audio.PlayOneShot(this.hit_fx_1);
			}
			if (this.explosion_count == 3)
			{
				this.PlayRandomSample();
			}
			if (this.explosion_count >= 4)
			{
				this.audio.PlayOneShot(this.hit_fx_2);
			}
			if (this.explosion_count == 5)
			{
				this.audio.PlayOneShot(this.hit_fx_3);
			}
			if (this.explosion_count >= 6)
			{
				this.PlayRandomSample();
			}
		}
		else
		{
			this.audio.PlayOneShot(this.enemy_explosion_sfx);
		}
		if (GameEngine.slow_motion == 0)
		{
			// A third or fourth explosion inside the streak window drops the game to 0.75 speed for
			// 0.25 seconds, a fifth or later to 0.5 speed for 0.125 seconds, and only when time is
			// running at normal speed.
			if ((this.explosion_count >= 3) && (this.explosion_count < 5) && (Time.timeScale == 1f))
			{
				GameEngine.game_speed = 0.75f;
				Time.timeScale = GameEngine.game_speed;
				this.explosion_timeout = Time.time + 0.25f;
				this.explosion_slow_motion = 1;
			}
			else
			{
				// Because Time.timeScale must be 1, an explosion while already slowed does not
				// lower speed further; it only extends the run by 0.5 seconds.
				if ((this.explosion_count >= 5) && (Time.timeScale == 1f))
				{
					GameEngine.game_speed = 0.5f;
					Time.timeScale = GameEngine.game_speed;
					this.explosion_timeout = Time.time + 0.125f;
					this.explosion_slow_motion = 1;
				}
				else
				{
					this.explosion_timeout = Time.time + 0.5f;
				}
			}
		}
		else
		{
			this.explosion_timeout = Time.time + 0.5f;
		}
	}
	
	/// <summary>
	/// Range(1, 1000) gives 1 to 999: up to 250 plays sample_1, 251 to 500 sample_2, 501 to 750
	/// sample_3, and above 750 sample_6.
	/// </summary>
	public void PlayRandomSample()
	{
		int roll = UnityEngine.Random.Range(1, 1000);
		if (roll <= 250)
		{
			this.audio.PlayOneShot(this.sample_1);
		}
		else
		{
			if ((roll >= 251) && (roll <= 500))
			{
				this.audio.PlayOneShot(this.sample_2);
			}
			else
			{
				if ((roll >= 501) && (roll <= 750))
				{
					this.audio.PlayOneShot(this.sample_3);
				}
				else
				{
					if ((roll >= 501) && (roll <= 600))
					{
						this.audio.PlayOneShot(this.sample_4);
					}
					else
					{
						if ((roll >= 601) && (roll <= 750))
						{
							this.audio.PlayOneShot(this.sample_5);
						}
						else
						{
							this.audio.PlayOneShot(this.sample_6);
						}
					}
				}
			}
		}
	}
	
	public void HitShieldSFX()
	{
		this.audio.PlayOneShot(this.hit_shield_sfx);
	}
	
	public void BeamScanSFX()
	{
		this.audio.PlayOneShot(this.beam_scan_sfx);
	}
	
	public void LevelScanSFX()
	{
		this.audio.PlayOneShot(this.level_scan_sfx);
	}
	
	public void GameOverSFX()
	{
		this.audio.PlayOneShot(this.game_over_sfx);
	}
	
}
