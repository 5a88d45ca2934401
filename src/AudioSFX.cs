/*
 * Plays sound effects as one-shots on the component's audio source. The first instance found is
 * held in the static play field and cleared on quit, and Start plays the spawn clip once.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioSFX : MonoBehaviour
{
	public static AudioSFX play;

	public AudioClip player_spawn_sfx;

	public AudioClip thrust_sfx;

	public AudioClip rotate_sfx;

	public AudioClip fire_sfx;

	public AudioClip explosion_sfx;

	public AudioClip enemy_spawn_sfx;

	public virtual void Awake()
	{
		if (!play)
		{
			play = (AudioSFX)UnityEngine.Object.FindObjectOfType(typeof(AudioSFX));
		}
		print("init" + name);
	}

	public virtual void OnApplicationQuit()
	{
		play = null;
	}

	public AudioSFX()
	{
	}

	public virtual void PlaySFX(AudioClip clip_name)
	{
		// PlayOneShot layers the clip over whatever is playing without replacing the source's own
		// clip.
		audio.PlayOneShot(clip_name);
	}

	public virtual void FireSFX()
	{
		audio.PlayOneShot(fire_sfx);
	}

	public virtual void Start()
	{
		PlaySFX(player_spawn_sfx);
	}

	public virtual void Main()
	{
	}
}
