/*
 * Switches a GUITexture to the first splash image 2.5 seconds after Start, setting its alpha to
 * full. The switch happens once, guarded by fade_started.
 */
using System;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class UI_Splash_Screens : MonoBehaviour {

	public Texture2D splash_screen_1;
	
	private GUITexture splash_screen_img;
	
	private float start_time;
	private float timeout = 6.5f;
	
	private int splash_screen = 0;
	
	private int fade_in = 0;
	
	private int fade_started = 0;
	private float fade_duration = 0.5f;
		
	public void Start() {
		useGUILayout = false;
		
		start_time=Time.time;
		// This overwrites the 6.5 default, so the real delay is 2.5 seconds from Start.
		timeout=start_time+ 2.5f;
		
		splash_screen_img=(GUITexture) GetComponent(typeof(GUITexture));
	}
	
	public void Update() {
		if (Time.time >= timeout) {
			if (fade_started == 0) {
				fade_started=1;
				// Color is a struct, so it is copied, changed and assigned back.
				Color temp_color = splash_screen_img.color;
				temp_color.a = 1.0f;
				splash_screen_img.color=temp_color;
				
				splash_screen_img.texture=splash_screen_1;
			}
		}
	}
}
