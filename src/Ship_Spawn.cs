    // Ship_Spawn.cs
    using UnityEngine;

    [System.Serializable]
    public class Ship_Spawn : MonoBehaviour
    {
        public static GameEngine global = GameEngine.instance;
        /// <summary>
        /// Seconds to wait after Start before spawning.
        /// </summary>
        public int timeout = 3;
        private int start_time;
        private int spawned;

        private Transform ghostTransform;
        public GameObject shipModel;
                
        public void Start () {
            // Truncated to whole seconds, so the wait can end up to a second early: Start at 4.9
            // gives 4, and with timeout 3 the spawn happens at 7.0.
            start_time = (int)Time.time; 
            ghostTransform = transform;
        }
         
        public void Update () {
            if (Time.time < (start_time + timeout)) return;
            
            // The spawned flag makes the spawn run only once; later frames skip this block.
            if (spawned == 0) {
                spawned = 1;    

                // If game_over is 0, the player ship is activated through a coroutine on the
                // GameEngine instance, this object moves to z -100, and both objects are destroyed
                // after two seconds. Otherwise both are destroyed at once with no activation.
                if (GameEngine.game_over == 0){
                    GameEngine.instance.StartCoroutine(GameEngine.instance.ActivatePlayerShip());
                    var tmpPos = ghostTransform.position;
                    tmpPos.z = -100f;
                    ghostTransform.position = tmpPos;
                        
                    Destroy(shipModel, 2f);                    
                    Destroy(gameObject, 2f);
                    
                } else {
                    Destroy(shipModel);                    
                    Destroy(gameObject);
                }

            }
        }
    }
