/*
 * Holds the arena wall's material and sets its texture by ID: 0 for the base, 1 to 6 for the
 * numbered textures, 9 for the countdown texture. Hypnotic passes the same ID it uses for the
 * floor. Awake finds the single instance for the static trance, counts load progress and disables
 * it when UI_Load_New_Game.instance exists.
 */
using System;
using UnityEngine;

[Serializable]
public class Hypnotic_Wall : MonoBehaviour
{
	public static Hypnotic_Wall trance;
	private int wall_ID;
	public Material Wall_Material;
	public Texture base_tex;
	public Texture countdown_tex;
	public Texture tex_1;
	public Texture tex_2;
	public Texture tex_3;
	public Texture tex_4;
	public Texture tex_5;
	public Texture tex_6;
	private int counting;
	private float timeout;
	private float duration = 0.08f;
	private Texture default_wall_tex;
	public static int floor_state;

	public virtual void Awake()
	{
		if (!trance)
		{
			trance = (Hypnotic_Wall)FindObjectOfType(typeof(Hypnotic_Wall));
		}
		print("init" + name);
		if (UI_Load_New_Game.instance)
		{
			UI_Load_New_Game.load_game_progress = UI_Load_New_Game.load_game_progress + 1;
			UI_Load_New_Game.load_game_continue = 0;
			trance.enabled = false;
		}
	}

	public virtual void OnApplicationQuit()
	{
		trance = null;
	}

	public virtual void ShiftBrightness(Color new_color)
	{
		Wall_Material.color = new_color;
	}

	public virtual void LoadWall(int wall_ID)
	{
		Texture texture = default(Texture);
		switch (wall_ID)
		{
		case 0:
			texture = base_tex;
			break;
		case 1:
			texture = tex_1;
			break;
		case 2:
			texture = tex_2;
			break;
		case 3:
			texture = tex_3;
			break;
		case 4:
			texture = tex_4;
			break;
		case 5:
			texture = tex_5;
			break;
		case 6:
			texture = tex_6;
			break;
		case 9:
			texture = countdown_tex;
			break;
		}
		// Any other ID leaves texture null, which removes the wall's texture.
		Wall_Material.mainTexture = texture;
	}

	public virtual void Main()
	{
	}
}
