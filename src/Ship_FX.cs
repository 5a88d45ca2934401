    // Ship_FX.cs
    using UnityEngine;

    [System.Serializable]
    public class Ship_FX : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake only while still empty, taking the first Ship_FX found in the scene;
        /// cleared again on application quit.
        /// </summary>
        public static Ship_FX instance; // self reference
        /// <summary>
        /// Static, so it holds the last thrust frame chosen by any Ship_FX and is shared across all
        /// instances.
        /// </summary>
        public static int thrust_state;

        public void Awake () {    
            if (!instance) instance = (Ship_FX)FindObjectOfType(typeof(Ship_FX));
        }

        public void OnApplicationQuit () {
            instance = null;
        }

        /// <summary>
        /// Picks one quarter of a 2x2 texture sheet: 0 gives (0,0), 1 gives (0,0.5), 2 gives
        /// (0.5,0), 3 gives (0.5,0.5). Equals compares against boxed ints, so a boxed long or float
        /// 1 matches no branch and nothing changes.
        /// </summary>
        public void Thrust(object state){    
            if (Equals(state, 0)) {        
                    renderer.material.mainTextureOffset = new Vector2(0.0f,0.0f);
                    thrust_state = 0;    
            }
            else if (Equals(state, 1)) {        
                    renderer.material.mainTextureOffset = new Vector2(0.0f,0.5f);
                    thrust_state = 1;    
            }
            else if (Equals(state, 2)) {        
                    renderer.material.mainTextureOffset = new Vector2(0.5f,0.0f);
                    thrust_state = 2;
            }
            else if (Equals(state, 3)) {        
                    renderer.material.mainTextureOffset = new Vector2(0.5f,0.5f);
                    thrust_state = 3;
            }
        }
    }
