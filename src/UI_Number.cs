/*
 * Shows a single digit by sliding the material's texture offset across a sheet laid out in quarter
 * steps, four digits per row. The object destroys itself 1.5 seconds after Awake, so each number
 * is a short-lived popup.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Number : MonoBehaviour {
	public float offset_x = 0;
	public float offset_y = 0;
	
	public void Awake() {
		renderer.material.mainTextureOffset = new Vector2(offset_x,offset_y);
		
		Destroy(gameObject,1.5f);
	}
	
	/// <summary>
	/// Column is the digit mod 4 times 0.25 and row is the digit div 4 times -0.25, so 6 gives
	/// (0.5, -0.25). Values outside 0-9, or boxed values that are not int, keep the previous
	/// offsets.
	/// </summary>
	public void ShowNumber(object number) {
		switch (number) {
			case 0:
				offset_x=0;
				offset_y=0;
				break;
			case 1:
				offset_x=0.25f;
				offset_y=0;
				break;
			case 2:
				offset_x=0.50f;
				offset_y=0;
				break;
			case 3:
				offset_x=0.75f;
				offset_y=0;
				break;
			case 4:
				offset_x=0;
				offset_y=-0.25f;
				break;
			case 5:
				offset_x=0.25f;
				offset_y=-0.25f;
				break;
			case 6:
				offset_x=0.50f;
				offset_y=-0.25f;
				break;
			case 7:
				offset_x=0.75f;
				offset_y=-0.25f;
				break;
			case 8:
				offset_x=0;
				offset_y=-0.50f;
				break;
			case 9:
				offset_x=0.25f;
				offset_y=-0.5f;
				break;
		}
		
		renderer.material.mainTextureOffset = new Vector2(offset_x,offset_y);
	}
}
