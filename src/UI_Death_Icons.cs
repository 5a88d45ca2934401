    // UI_Death_Icons.cs
    using UnityEngine;

    [System.Serializable]
    public class UI_Death_Icons : MonoBehaviour
    {
        private float offset_x;
        private float offset_y;
        public Texture tex_1;
        public Texture tex_2;
        public Texture tex_3;
        private int counter = 0;
        /// <summary>
        /// On each hidden frame the scale grows by a factor of scale_speed * deltaTime + 1, so at
        /// 60 fps that frame scales by about 1.0169.
        /// </summary>
        private float scale_speed = 1.0125f;
        /// <summary>
        /// Lifetime in seconds, turned into an absolute deadline in Awake after ShowIcon runs.
        /// </summary>
        private float timeout = 1f;
        [HideInInspector]
        public Transform iconTransform;   

        public void Awake () {
            iconTransform = transform;
            // ShowIcon runs before the first Update, so the icon already has its texture and
            // quadrant when it first draws.
            ShowIcon();
            timeout = Time.time + timeout;
        }

        public void Update () {

            if (Time.timeScale > 0) {

                // The counter is incremented first, so values 1 to 4 are growing, hidden frames at
                // z -100. Every fifth frame it resets to 0 and the icon shows at z 0 without
                // growing.
                counter += 1;
                if (counter >= 5){ 
                    counter = 0; 
                    var tmpPos = iconTransform.position;
                    tmpPos.z = 0f;
                    iconTransform.position = tmpPos;
                                   
                } else {   
                    iconTransform.localScale *= scale_speed * Time.deltaTime + 1f;
                    var tmpPos = iconTransform.position;
                    tmpPos.z = -100f;
                    iconTransform.position = tmpPos;
                }
            }
              
            // Time.time is scaled time, so a paused game holds the deadline off.
            if (Time.time < timeout) return;

            Destroy(gameObject);
        }

        public void ShowIcon (){
            // The int overload of Random.Range excludes its upper bound, so rolls run from 1 to
            // 99. The quarters get 25, 25, 25 and 24 values, and a roll of 50 picks offset (0,
            // 0.5).
            int quadrant_roll = Random.Range(1, 100);

            if (quadrant_roll <= 25){
                offset_x = 0;
                offset_y = 0;
            } 
            if (quadrant_roll >= 26 && quadrant_roll <= 50){
                offset_x = 0;
                offset_y = 0.5f;
            } 
            if (quadrant_roll >= 51 && quadrant_roll <= 75){
                offset_x = 0.5f;
                offset_y = 0;
            } 
            if (quadrant_roll >= 76){
                offset_x = 0.5f;
                offset_y = 0.5f;          
            }

            // Uses the same 1 to 99 roll: 1-33 picks tex_1, 34-66 picks tex_2 and 67-99 picks
            // tex_3, 33 values each.
            int texture_roll = Random.Range(1,100);
            Texture icon_tex = null;
            if (texture_roll <= 33) icon_tex = tex_1;
            if (texture_roll >= 34 && texture_roll <= 66) icon_tex = tex_2;
            if (texture_roll >= 67) icon_tex = tex_3;

            // Both writes use renderer.material, which gives this icon its own material copy.
            renderer.material.mainTexture = icon_tex;
            renderer.material.mainTextureOffset = new Vector2(offset_x, offset_y);
        }
    }
