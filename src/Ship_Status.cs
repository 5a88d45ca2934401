    // Ship_Status.cs
    using UnityEngine;

    [System.Serializable]
    public class Ship_Status : MonoBehaviour
    {
        private Vector2 target_off = new Vector2(0,0);
        /// <summary>
        /// Offsets step in 0.25, so the sheet is read as a grid of quarter-size cells. Off is the
        /// cell at the origin.
        /// </summary>
        private Vector2 target_1_on = new Vector2(0,-0.25f);
        private Vector2 target_2_on = new Vector2(0.25f,-0.25f);

        /// <summary>
        /// Starts in the off cell.
        /// </summary>
        public void Start(){    
            Status(0);
        }

        /// <summary>
        /// 0, 1 and 2 select off, target 1 and target 2; any other value, or one that is not a
        /// boxed int, leaves the offset unchanged.
        /// </summary>
        public void Status(object status){  
            if (Equals(status, 0))       renderer.material.mainTextureOffset = target_off;
            else if (Equals(status, 1))  renderer.material.mainTextureOffset = target_1_on;
            else if (Equals(status, 2))  renderer.material.mainTextureOffset = target_2_on;
        }
    }
