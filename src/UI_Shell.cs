/*
 * Startup shell that turns on multitouch and, 4 seconds after Start, additively loads the
 * Main_Menu scene exactly once, resetting the mode_selected preference to 0. KillSplashScreens
 * destroys this shell when called from elsewhere.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Shell : MonoBehaviour {

	public static UI_Shell instance;
	
	private float start_time;
	private float timeout;
	
	
	private int menu_requested = 0;
	private int menu_loaded = 0;
	
	public void Awake() {
		if (!instance) instance = (UI_Shell) FindObjectOfType(typeof(UI_Shell));
		
		Input.multiTouchEnabled = true;
	}
	
	public void OnApplicationQuit() {
		instance=null;
	}
		
	public void Start() {
		useGUILayout = false;
		
		start_time=Time.time;
		timeout=start_time+ 4.0f;
	}
	
	public void Update() {
		// menu_requested makes the load run once even though the timeout stays passed on every
		// later frame.
		if (menu_requested == 0 && Time.time >= timeout) {
			menu_requested=1;
			PlayerPrefs.SetInt("mode_selected",0);
			
			Debug.Log("LOAD MAIN MENU STARTED");
			Application.LoadLevelAdditive("Main_Menu");
		}
	}
	
	public void KillSplashScreens() {
		Debug.Log("KillSplashScreens()");
		
		Destroy(gameObject);
	}
}
