    // Ship_FX_unused.cs
    using UnityEngine;

    [System.Serializable]
    public class Ship_FX_unused : MonoBehaviour
    {
        /// <summary>
        /// The four offsets are the quarters of a 2x2 texture sheet.
        /// </summary>
        private Vector2 base_ship = new Vector2(0f,0f);
        private Vector2 cloaked_ship = new Vector2(0.5f,0f);
        private Vector2 muzzle_flash = new Vector2(0f,0.5f);
        private Vector2 thrust_trail = new Vector2(0.5f,0.5f);

        /// <summary>
        /// States 1 to 4 map to the offsets in field order; any other value, or a number that is
        /// not a boxed int, leaves the offset as it is. Only this renderer's own material changes.
        /// </summary>
        public void Overlay(object state){    
            if (Equals(state, 1))       renderer.material.mainTextureOffset = base_ship;
            else if (Equals(state, 2))  renderer.material.mainTextureOffset = cloaked_ship;
            else if (Equals(state, 3))  renderer.material.mainTextureOffset = muzzle_flash;
            else if (Equals(state, 4))  renderer.material.mainTextureOffset = thrust_trail;
        }    
    }
