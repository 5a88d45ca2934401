    // Ship_Pulse.cs
    using UnityEngine;

    [System.Serializable]
    public class Ship_Pulse : MonoBehaviour
    {
        private Vector2 pulse_on = new Vector2(0,0);
        /// <summary>
        /// A negative y shifts the texture half a sheet down; Start applies this off state.
        /// </summary>
        private Vector2 pulse_off = new Vector2(0,-0.5f);
        /// <summary>
        /// Read from GameEngine.instance once, when the type is initialized, so it keeps whatever
        /// that field held at that moment.
        /// </summary>
        public static GameEngine global = GameEngine.instance;
                
        public void Start () {
            renderer.material.mainTextureOffset = pulse_off;
        }

        public void Update () {
        }
    }
