    // Skip_Splashscreen.cs
    using System.Collections;
    using UnityEngine;

    [System.Serializable]
    public class Skip_Splashscreen : MonoBehaviour
    {
        /// <summary>
        /// Seconds before the next scene loads on its own.
        /// </summary>
        public int duration;
        public string next_scene = string.Empty;

        public void Awake () {    
            // Started in Awake, so the countdown begins when the object loads; releasing the left
            // mouse button in Update can load next_scene sooner.
            StartCoroutine(load_next_scene());
        }

        public void Update(){
            //  click to continue
            if(Input.GetMouseButtonUp(0)) {            
                Application.LoadLevel(next_scene);
            }
        }

        public IEnumerator load_next_scene() {
            yield return new WaitForSeconds(duration);
            Application.LoadLevel(next_scene);
        }
    }
