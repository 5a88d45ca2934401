// UI_AudioController.cs
    using UnityEngine;

    [System.Serializable]
    public class UI_AudioController : MonoBehaviour
    {
        /// <summary>
        /// Filled in Awake only while still empty, with the first UI_AudioController found; cleared
        /// on application quit.
        /// </summary>
        public static UI_AudioController instance;

        public AudioClip primary_button_sfx;
        public AudioClip secondary_button_sfx;
        public AudioClip motion_sfx;
        public AudioClip reverse_motion_sfx;

        public void Awake () {    
            if (!instance) instance = (UI_AudioController)FindObjectOfType(typeof(UI_AudioController));
            // Logs init with the object name each time Awake runs, even when instance was already
            // set.
            print("init" + name);
        }

        public void OnApplicationQuit () {
            instance = null;
        }

        /// <summary>
        /// Each SFX method plays its clip once on this object's AudioSource through PlayOneShot,
        /// which lets clips overlap rather than replace each other.
        /// </summary>
        public void PrimaryButtonSFX () {
            audio.PlayOneShot(primary_button_sfx);
        }

        public void SecondaryButtonSFX () {
            audio.PlayOneShot(secondary_button_sfx);
        }

         public void MotionSFX () {
            audio.PlayOneShot(motion_sfx);
        }

         public void ReverseMotionSFX () {
            audio.PlayOneShot(reverse_motion_sfx);
        }
    }
