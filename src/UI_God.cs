    // UI_God.cs
    using UnityEngine;

    [System.Serializable]
    [ExecuteInEditMode]
    public class UI_God : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the first UI_God found while still empty; cleared on application quit.
        /// </summary>
        public static UI_God menu; // self reference
        public GUISkin hgSkin;

        public Texture2D console_window_bg;

        public GameObject Controller;
        private GameObject newController;
        public Texture2D terminal_full;

        /// <summary>
        /// These defaults are also the values RESET restores in OnGUI and the fallbacks Start uses
        /// when no saved preference exists.
        /// </summary>
        private float _mass = 0.05f;
        private float _drag = 0.9f;
        private float rotation_drag = 10f;

        private int double_tap_enabled;

        public void Awake() {    
            if (!menu) menu = (UI_God)FindObjectOfType(typeof(UI_God));
            print("init" + name);
            // Turns off multi-touch input for the whole app, not just for this menu.
            Input.multiTouchEnabled = false;
        }
        
        public void OnApplicationQuit () {
            menu = null;
        }

        public void Start() {
            // A missing key keeps the field default.
            _mass = PlayerPrefs.GetFloat("_mass", _mass);
            _drag = PlayerPrefs.GetFloat("_drag", _drag);   
            rotation_drag = PlayerPrefs.GetFloat("rotation_drag", rotation_drag);   
        }

        public void Update () {
            // A one-finger double tap closes the menu. It resumes the music, spawns a Controller
            // copy at the origin, saves the three slider values, sends GodModeSettings to the
            // ship, sets normal time speed and destroys this object.
            if(Input.touchCount == 1 ){
                if(Input.GetTouch(0).tapCount == 2){

                    AudioController.instance.ResumeMusic();
                    
                    newController = (GameObject)Instantiate(Controller, Vector3.zero, Quaternion.identity);
                    // Saved under the same keys that Start reads, so a later UI_God opens with
                    // these values.
                    PlayerPrefs.SetFloat("_mass", _mass);  
                    PlayerPrefs.SetFloat("_drag", _drag);
                    PlayerPrefs.SetFloat("rotation_drag", rotation_drag);

                    // Requires an object tagged player_ship, otherwise ship is null.
                    GameObject ship = GameObject.FindWithTag("player_ship");
                    // SendMessage calls GodModeSettings on every script on that object and logs an
                    // error if none of them has it.
                    ship.SendMessage("GodModeSettings");

                    // Sets normal speed whatever timeScale was before.
                    Time.timeScale = 1;   


                    Destroy(gameObject);

                }
            }       
        }

        public void OnGUI(){
            // The skin is applied on every OnGUI call. Without one, the default skin draws and the
            // warning is logged on each call, often several times per frame.
            if (hgSkin) { GUI.skin = hgSkin; }        
            else { Debug.Log("StartMenuGUI: GUI Skin object missing!"); }

            GUI.Label(new Rect(0, -3, 512, 512), terminal_full); 
            // ########################################################################## mass
            GUI.Label(new Rect(60, 90, 120, 18), "MASS", "Body_Text_Blue");
            // Values show two decimals, so 0.05 prints as 0.05 and 10 as 10.00.
            GUI.Label(new Rect(105, 90, 120, 18), _mass.ToString("f2"), "Body_Text_Gray");
            // The slider's x is centred on Screen.height, not width: at height 768 the 200-wide
            // slider spans 284 to 484. The slider keeps mass between 0.02 and 0.5.
            _mass = GUI.HorizontalSlider(
                new Rect(Screen.height/2-100, 105, 200, 36),
                _mass, 0.02f, 0.5f);  

                
            // ########################################################################## drag    
            GUI.Label(new Rect(60, 142, 120, 18), "DRAG", "Body_Text_Blue");
            GUI.Label(new Rect(115, 142, 120, 18), _drag.ToString("f2"), "Body_Text_Gray");
            // The drag slider keeps the value between 0.1 and 1.0.
            _drag = GUI.HorizontalSlider(
                new Rect(Screen.height/2-100, 157, 200, 36),
                _drag, 0.1f, 1.0f);  
                 
            // ########################################################################## angular drag
            GUI.Label(new Rect(60, 195, 145, 18), "ANGULAR DRAG", "Body_Text_Blue");
            GUI.Label(new Rect(145, 195, 115, 18), rotation_drag.ToString("f2"), "Body_Text_Gray");
            // Angular drag runs from 1 to 10, and its default of 10 sits at the top of the range.
            rotation_drag = GUI.HorizontalSlider(
                new Rect(Screen.height/2-100, 210, 200, 36),
                rotation_drag, 1f, 10.0f);   

            // ########################################################################## reset    
            if (GUI.Button(new Rect(289, 110, 150, 24), "RESET", "Small_Button")){
                // RESET restores the field defaults but does not write PlayerPrefs; only the
                // double-tap exit saves.
                _mass = 0.05f;
                _drag = 0.9f;
                rotation_drag = 10f;
            } 
        }
    }
