    // Achievement_Icon.cs
    using UnityEngine;

    [System.Serializable]
    public class Achievement_Icon : MonoBehaviour
    {
        private Vector2 texture_offset;

        /// <summary>
        /// Writes to sharedMaterial, so the new offset reaches every renderer that uses that
        /// material, not only this one.
        /// </summary>
        public void TextureOffset(Vector2 offset){                    
            renderer.sharedMaterial.mainTextureOffset = offset;
        }
    }
