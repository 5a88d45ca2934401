/*
 * Highlights menu buttons under touches. Each frame, this object's own button goes back to its off
 * texture. Then every active touch casts a ray from the main camera, and whichever of four named
 * buttons it hits gets the on texture. The four buttons are looked up once by name in Start, so
 * they must be in the scene by then.
 */
using UnityEngine;

[System.Serializable]
public class UI_Main_Menu_Buttons : MonoBehaviour {
	
	public int button_ID;
	float zdepth = 4;
	public Texture btn_texture_off;
	public Texture btn_texture_on;
	Rect cameraRect;
	
	float _x;
	float _y;
	
	GameObject button_1;
	GameObject button_2;
	GameObject button_3;
	GameObject button_4;
	
	public virtual void Start() {
		Input.multiTouchEnabled = true;
		cameraRect = Camera.main.pixelRect;
		button_1 = GameObject.Find("button_1");
		button_2 = GameObject.Find("button_2");
		button_3 = GameObject.Find("button_3");
		button_4 = GameObject.Find("button_4");
	}
	
	public virtual void Update() {
		
		// Runs before the touch loop, so a touch that hits this object's button turns it on again
		// in the same frame.
		renderer.material.mainTexture = btn_texture_off;
		
		// Each touch is tested on its own, and multitouch is enabled in Start, so several buttons
		// can light up in the same frame.
		foreach (Touch touch in Input.touches)
        {
			Ray _ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit _hit = new RaycastHit();
		
		 	_x = Mathf.Clamp(Input.mousePosition.x, cameraRect.x, cameraRect.width);
    	 	_y = Mathf.Clamp(Input.mousePosition.y, cameraRect.y, cameraRect.height);				 	
     
        	Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(_x,_y,zdepth));
			// Only colliders within 200 units along the touch ray count as hits.
			if (Physics.Raycast(_ray, out _hit, 200)){
				Debug.Log("HIT SOMETHING :" + _hit.collider.name);
				Debug.DrawRay(_ray.origin, _ray.direction * 25, Color.green);
				
				// A hit on any collider other than the four buttons changes nothing.
				switch (_hit.collider.name){
				
					case "button_1":
						button_1.renderer.material.mainTexture = btn_texture_on;
						break;
						
					case "button_2":
						button_2.renderer.material.mainTexture = btn_texture_on;
						break;
					
					case "button_3":
						button_3.renderer.material.mainTexture = btn_texture_on;
						break;
						
					case "button_4":
						button_4.renderer.material.mainTexture = btn_texture_on;
						break;
				}	
				
    		} 
		}
		
	}
}
