    // UI_dortavan.cs
    using UnityEngine;

    [System.Serializable]
    [ExecuteInEditMode]
    public class UI_dortavan : MonoBehaviour
    {
        public GUISkin hgSkin;
        public Texture2D loading_bg;
        /// <summary>
        /// A whole-second deadline set in Start.
        /// </summary>
        private int timeout;

        public void OnGUI(){
            // The skin is applied on every OnGUI call, and a log line is written each time when
            // none is assigned.
            if (hgSkin) { GUI.skin = hgSkin; }        
            else { Debug.Log("StartMenuGUI: GUI Skin object missing!"); }

            if (Input.GetKey(KeyCode.Return)){
            }
        }

        public void Start () {  
            // The sum is truncated: Time.time 1.4 plus 3 gives 4.
            timeout = (int)(Time.time + 3f);
        }
        
        public void Update () {
            if (Time.time < timeout) return;
        }
    }
