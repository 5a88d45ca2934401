    // UI_Blinking_HL.cs
    using UnityEngine;

    [System.Serializable]
    public class UI_Blinking_HL : MonoBehaviour
    {
        /// <summary>
        /// Frame counter that drives the blink: values 0 to 5 show the icon, and 6 to 9 hide it.
        /// </summary>
        private int counter = 0;
        /// <summary>
        /// Becomes an absolute deadline in Awake: with Time.time at 2.0, the object is destroyed on
        /// the first Update at or after 2.75.
        /// </summary>
        private float timeout = 0.75f;
        private float start_z;
        [HideInInspector]
        public Transform iconTransform;   

        public void Awake () {
            iconTransform = transform;
            timeout = Time.time + timeout;
            start_z = iconTransform.position.z;
        }

        public void Update () {

            // The blink stops while timeScale is 0. Hiding moves the icon to z -100 rather than
            // disabling it, and a shown frame puts it back at its starting z.
            if (Time.timeScale > 0) {

                if (counter <= 5){ 
                    var tmpPos = iconTransform.position;
                    tmpPos.z = start_z;
                    iconTransform.position = tmpPos;
                                   
                } else {   
                    var tmpPos = iconTransform.position;
                    tmpPos.z = -100f;
                    iconTransform.position = tmpPos;
                }

                counter += 1;

                if (counter >= 10){
                    counter = 0;
                }
            }
              
            if (Time.time < timeout) return;

            Destroy(gameObject);
        }
    }
