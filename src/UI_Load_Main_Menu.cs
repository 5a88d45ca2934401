/*
 * Shows a one-second loading splash and then loads the Main_Menu scene, sizing its text to an
 * 800-pixel reference width.
 */
using UnityEngine;

[System.Serializable]
public class UI_Load_Main_Menu : MonoBehaviour {

	
	float timeout;
	float level_loaded;
	public float gui_ratio;
	public float screen_w;
	public float screen_h;
	public Vector3 gui_scale = Vector3.zero;
	public int layout_left = 50;
	public int headline_height = 260;
	public int stats_height = 50;

	public GUISkin csrSkin;
	public Texture2D black_bg_2;
	
	 public void Start () {
		timeout = Time.time + 1.0f;
		
		screen_w = Screen.width;
		screen_h = Screen.height;
		// E.g. a 1600-pixel-wide screen gives a ratio of 2, so the 500-wide headline becomes 1000
		// pixels; the headline sits at 45% of screen height.
		gui_ratio = screen_w/800;
		gui_scale = new Vector3(gui_ratio,gui_ratio,1.0f);
		
		layout_left = 0;
		headline_height = (int)(screen_h*0.45f);
		stats_height = 80;
	}
	
	public void Update () {
	if(Time.time >= timeout){
	// level_loaded acts as a flag, so LoadLevel is called only once after the timeout.
	if(level_loaded == 0){
		level_loaded = 1;
		Application.LoadLevel("Main_Menu");
	}
	}
	}
	
	public void OnGUI() {
		if (csrSkin) {
			GUI.skin = csrSkin;
		} else {
			Debug.Log("StartMenuGUI: GUI Skin object missing!");
		}
		
		GUI.Label(new Rect(0,-3,1024,1024), black_bg_2);
		
		GUI.Label(new Rect(layout_left, headline_height, (500*gui_ratio), 78), "/cs.remix","Headline_1");
		GUI.Label(new Rect(layout_left, headline_height+78, (300*gui_ratio), 28), "/loading.main_menu", "Subhead_1");
	}
}
