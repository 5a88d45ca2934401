    // UI_Continue_Button.cs
    using UnityEngine;

    [System.Serializable]
    public class UI_Continue_Button : MonoBehaviour
    {
        public Texture btn_texture_off;
        public Texture btn_texture_on;

        /// <summary>
        /// Hovering shows the on texture and leaving restores off, using this renderer's own
        /// material.
        /// </summary>
        public void OnMouseOver () {        
            renderer.material.mainTexture = btn_texture_on;
        }

        public void OnMouseExit () {        
            renderer.material.mainTexture = btn_texture_off;
        }

        /// <summary>
        /// A click only writes a log line; nothing else happens.
        /// </summary>
        public void OnMouseUp(){
            Debug.Log("Click: Continue");
        }
    }
