/*
 * Holds a clip set with three breaks and one build, reached through the static clips field. Awake
 * sets that field to the first instance found, quitting clears it, and Kill destroys the owning
 * game object.
 */
using System;
using UnityEngine;

[Serializable]
public class Audio_4 : MonoBehaviour
{
	public static Audio_4 clips;

	public AudioClip track;

	public AudioClip break_1;

	public AudioClip break_2;

	public AudioClip break_3;

	public AudioClip build;

	public AudioClip transition;

	public AudioClip countdown;

	public AudioClip enemy_explosion_sfx;

	public virtual void Awake()
	{
		if (!clips)
			clips = (Audio_4)UnityEngine.Object.FindObjectOfType(typeof(Audio_4));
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
