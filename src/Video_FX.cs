/*
 * Supplies random overlay textures from a set of six. Once counter is above zero, Update puts the
 * base overlay_0 texture back on the material after a few frames.
 */
using UnityEngine;

[System.Serializable]
public class Video_FX : MonoBehaviour
{
	/// <summary>
	/// Set once when the class is first used, so it keeps the reference GameEngine.instance held
	/// then.
	/// </summary>
	public static GameEngine global = GameEngine.instance;
	public Texture overlay_0;
	public Texture overlay_1;
	public Texture overlay_2;
	public Texture overlay_3;
	public Texture overlay_4;
	public Texture overlay_5;
	public Texture overlay_6;
	private int counter;
	public virtual void Update ()
	{
		if (counter > 0)
		{
			counter ++;
			// Starting from 1, the count reaches 4 on the third Update, which restores overlay_0
			// and stops counting.
			if (counter > 3)
			{
				renderer.material.mainTexture = overlay_0;
				counter = 0;
			}
		}
	}
	public virtual Texture NewOverlay ()
	{
		// The integer overload excludes the upper bound, so overlay_id ranges from 1 to 6.
		var overlay_id = Random.Range(1,7);
		Texture texture = null;

		if (overlay_id == 1)
			texture = overlay_1;
		else if (overlay_id == 2)
			texture = overlay_2;
		else if (overlay_id == 3)
			texture = overlay_3;
		else if (overlay_id == 4)
			texture = overlay_4;
		else if (overlay_id == 5)
			texture = overlay_5;
		else if (overlay_id == 6)
			texture = overlay_6;

		// Never returns overlay_0; each of the other six is equally likely.
		return texture;
	}
	public virtual void Main ()
	{
	}
}
