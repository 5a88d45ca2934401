/*
 * Shows a scanning effect on the ship UI. ScanHz swaps in the scan texture and faces it left or
 * right. Update then scrolls the texture each frame until the scan ends and shows the offline
 * texture. A single instance is shared through shipUI.
 */
using UnityEngine;

[System.Serializable]
public class Warning_System : MonoBehaviour
{
	public static Warning_System shipUI;
	public Texture offline;
	public Texture scan_Hz;
	public Texture scan_V;
	private float offset_x;
	private float offset_y;
	private int scanning_Hz;
	private int scanning_V;
	private string scan_direction = string.Empty;
	private int counter;
	private float interval = 1f;
	private float timeout;
	public virtual void Awake ()
	{
		// Keeps the first instance found. It is cleared on quit so a stale instance is not reused
		// on the next play.
		if (!shipUI)
			shipUI = (Warning_System)FindObjectOfType(typeof(Warning_System));
		print("init"+name);
	}
	public virtual void OnApplicationQuit ()
	{
		shipUI = null;
	}
	public virtual void Start ()
	{
	}
	// scrolling texture effect
	public virtual void Update ()
	{
		if (scanning_Hz == 1)
		{
			if (Time.time <= timeout)
			{
				renderer.material.mainTextureOffset = new Vector2(offset_x,offset_y);
				// Steps per frame, not per second: with interval 1 it adds 1/30, so at 30 fps x
				// goes from -0.9 to about 0.1 by timeout.
				offset_x += 1/(interval*30);
			}
			else
			{
				scanning_Hz = 0;
				renderer.material.mainTexture = offline;
			}
		}
		if (scanning_V != 0)
		{
			// Starting from counter 0, this runs for eleven frames and adds 0.1 each time.
			if (counter <= 10)
			{
				renderer.material.mainTextureOffset = new Vector2(offset_x,offset_y);
				offset_y += .1f;
				counter++;
			}
			else
			{
				scanning_V = 0;
				renderer.material.mainTexture = offline;
			}
		}
	}
	// scanning effect (left-right)
	public virtual void ScanHz (object dir)
	{
		scanning_Hz = 1;
		offset_x = -.9f;
		offset_y = 0;
		// restore
		transform.rotation = Quaternion.identity;
		
		// Only the string "L" mirrors the effect by turning 180° about y; any other value keeps
		// the identity rotation.
		if (object.Equals(dir, "L"))
			transform.Rotate(new Vector3(0,180,0));
		renderer.material.mainTexture = scan_Hz;
		timeout = Time.time + interval;
	}
	public virtual void Main ()
	{
	}
}
