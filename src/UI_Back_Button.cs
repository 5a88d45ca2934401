    // UI_Back_Button.cs
    using UnityEngine;

    [System.Serializable]
    public class UI_Back_Button : MonoBehaviour
    {
        public Texture btn_texture_off;
        public Texture btn_texture_on;

        /// <summary>
        /// Hovering swaps in the on texture and leaving restores off; both write to this renderer's
        /// own material.
        /// </summary>
        public void OnMouseOver () {        
            renderer.material.mainTexture = btn_texture_on;
        }

        public void OnMouseExit () {        
            renderer.material.mainTexture = btn_texture_off;
        }

        public void OnMouseUp(){
            Debug.Log("Click: Back");
            // A click asks the UI_Menu_Camera instance to move to main_menu.
            UI_Menu_Camera.instance.Move_Camera("main_menu");
        }
    }
