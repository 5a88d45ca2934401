/*
 * Holds the clip set for one musical style with paired breaks, builds and fills. The set is
 * reached through the static clips field, which Awake fills with the first instance found and
 * OnApplicationQuit clears. Kill destroys the whole game object, after which Unity treats clips as
 * null.
 */
using System;
using UnityEngine;

[Serializable]
public class Audio_2 : MonoBehaviour
{
	public static Audio_2 clips;

	public AudioClip track;

	public AudioClip break_1;

	public AudioClip break_2;

	public AudioClip build_1;

	public AudioClip build_2;

	public AudioClip fill_1;

	public AudioClip fill_2;

	public AudioClip chase;

	public AudioClip death;

	public AudioClip transition;

	public AudioClip countdown;

	public AudioClip enemy_explosion_sfx;

	public virtual void Awake()
	{
		if (!clips)
			clips = (Audio_2)UnityEngine.Object.FindObjectOfType(typeof(Audio_2));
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
