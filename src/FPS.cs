    using UnityEngine;

    [System.Serializable]
    [ExecuteInEditMode]
    public class FPS : MonoBehaviour
    {
        public float updateInterval = 0.5f;
         
        /// <summary>
        /// Sums per-frame rates, not times; the mean rate is accum divided by frames.
        /// </summary>
        private float accum; // FPS accumulated over the interval   
        private int frames; // Frames drawn over the interval       
        private float timeleft; // Left time for current interval
         
        public void Start(){    
            // Turns itself off without a GUIText, since Update writes to guiText.text.
            if (!guiText)    {    
                print("FramesPerSecond needs a GUIText component!");        
                enabled = false;        
                return;    
            }                    
            timeleft = updateInterval;    
        }
         
        public void Update() {    
            timeleft -= Time.deltaTime;    
            // Scaled by timeScale; a paused game (zero deltaTime) adds 0.
            accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;    

            ++frames;
             
            // Interval ended - update GUI text and start new interval    
            if( timeleft <= 0.0f ) {            
                // display two fractional digits (f2 format)        
                guiText.text = "" + (accum/frames).ToString("f2");
                // Reset after display so each reading covers a fresh interval of about
                // updateInterval seconds.
                timeleft = updateInterval;        
                accum = 0.0f;        
                frames = 0;    
            }
         }
    }
