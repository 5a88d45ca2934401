/*
 * Plays one of seventeen inspector-assigned voice clips through this object's AudioSource, one at
 * a time, from a coroutine that callers start on the shared instance. Update keeps the playback
 * pitch matched to the game speed every frame. A request that arrives while a clip is still
 * running is dropped rather than queued.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Audio_Ship_Nav : MonoBehaviour {

	/// <summary>
	/// Shared handle other scripts use to start VoiceOver. Awake fills it with the first
	/// Audio_Ship_Nav found if it is still unset, and quitting the application clears it.
	/// </summary>
	public static Audio_Ship_Nav instance;
	/// <summary>
	/// Set to 1 from the moment a request is accepted until the wait for the clip's length ends;
	/// VoiceOver calls during that time do nothing.
	/// </summary>
	private int playing = 0;

	public AudioClip voice_over_1;
	public AudioClip voice_over_2;
	public AudioClip voice_over_3;
	public AudioClip voice_over_4;
	public AudioClip voice_over_5;
	public AudioClip voice_over_6;
	public AudioClip voice_over_7;
	public AudioClip voice_over_8;
	public AudioClip voice_over_9;
	public AudioClip voice_over_10;
	public AudioClip voice_over_11;
	public AudioClip voice_over_12;
	public AudioClip voice_over_13;
	public AudioClip voice_over_14;
	public AudioClip voice_over_15;
	public AudioClip voice_over_16;
	public AudioClip voice_over_17;

	public virtual void Awake () {
		if (!instance) {
			instance = (Audio_Ship_Nav) FindObjectOfType (typeof(Audio_Ship_Nav));
		}
		print("init" + name);
	}

	public virtual void OnApplicationQuit () {
		instance = null;
	}

	public virtual void Start () {
	
	}

	public virtual IEnumerator VoiceOver (object clip_name) {
		if (playing == 0) {
			playing = 1;
			// A name that matches no case leaves the AudioSource's current clip in place, so the
			// previously assigned clip is played again.
			switch (clip_name as string) {
				case "voice_over_1":
					GetComponent<AudioSource>().clip = voice_over_1;
					break;
				case "voice_over_2":
					GetComponent<AudioSource>().clip = voice_over_2;
					break;
				case "voice_over_3":
					GetComponent<AudioSource>().clip = voice_over_3;
					break;
				case "voice_over_4":
					GetComponent<AudioSource>().clip = voice_over_4;
					break;
				case "voice_over_5":
					GetComponent<AudioSource>().clip = voice_over_5;
					break;
				case "voice_over_6":
					GetComponent<AudioSource>().clip = voice_over_6;
					break;
				case "voice_over_7":
					GetComponent<AudioSource>().clip = voice_over_7;
					break;
				case "voice_over_8":
					GetComponent<AudioSource>().clip = voice_over_8;
					break;
				case "voice_over_9":
					GetComponent<AudioSource>().clip = voice_over_9;
					// Clips 9, 12 and 15 start half a second after the request; all the others
					// start at once.
					yield return new WaitForSeconds(0.5f);
					break;
				case "voice_over_10":
					GetComponent<AudioSource>().clip = voice_over_10;
					break;
				case "voice_over_11":
					GetComponent<AudioSource>().clip = voice_over_11;
					break;
				case "voice_over_12":
					GetComponent<AudioSource>().clip = voice_over_12;
					yield return new WaitForSeconds(0.5f);
					break;
				case "voice_over_13":
					GetComponent<AudioSource>().clip = voice_over_13;
					break;
				case "voice_over_14":
					GetComponent<AudioSource>().clip = voice_over_14;
					break;
				case "voice_over_15":
					GetComponent<AudioSource>().clip = voice_over_15;
					yield return new WaitForSeconds(0.5f);
					break;
				case "voice_over_16":
					GetComponent<AudioSource>().clip = voice_over_16;
					break;
				case "voice_over_17":
					GetComponent<AudioSource>().clip = voice_over_17;
					break;
			}
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
			// The wait uses the clip's stored length in seconds, and only after it ends does the
			// flag return to 0 to accept the next line.
			yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
			playing = 0;
		}
	}

	public virtual void Update () {
		// Pitch follows GameEngine.game_speed each frame, so speech speeds up or slows down along
		// with the game.
		GetComponent<AudioSource>().pitch = GameEngine.game_speed;
	}

}
