/*
 * Controls the arena floor's material by keeping a resting texture and offset. Its flash methods
 * swap in another texture and offset for 0.06 seconds, and Update then restores the resting pair.
 * Textures come from floor_textures_A by a base index plus bonus_level. LoadFloor and
 * SetFloorState choose the resting pair and set the matching wall through Hypnotic_Wall.trance;
 * other code reaches the instance through the static trance.
 */
using System;
using UnityEngine;

[Serializable]
public class Hypnotic : MonoBehaviour
{
	public static Hypnotic trance;
	private int floor_ID;
	/// <summary>
	/// Offsets shift the texture by 0 or 0.5 in u and v; offset_1 and offset_3 serve as resting
	/// offsets, offset_2 and offset_4 as their pulse partners.
	/// </summary>
	private Vector2 offset_1 = new Vector2(0.0f, 0.0f);
	private Vector2 offset_2 = new Vector2(0.5f, 0.0f);
	private Vector2 offset_3 = new Vector2(0.0f, 0.5f);
	private Vector2 offset_4 = new Vector2(0.5f, 0.5f);
	public Material Floor_Material;
	public Texture[] floor_textures_A;
	/// <summary>
	/// counting is 1 while a flash shows; timeout is the Time.time at which Update ends it.
	/// </summary>
	private int counting;
	private float timeout;
	private float duration = 0.06f;
	private Texture default_floor_tex;
	private Vector2 default_floor_offset;
	private Vector2 default_floor_pulse;
	public static int floor_state;
	private int bonus_level;
	private Color bg_black = new Color(0.125f, 0.0f, 0.25f);
	private Color bg_pink = new Color(1.0f, 0.0f, 0.75f);
	private Color bg_red = new Color(1.0f, 0.0f, 0.0f);
	private Color bg_orange = new Color(1.0f, 0.5f, 0.0f);
	private Color bg_yellow = new Color(1.0f, 0.8f, 0.0f);
	private Color bg_green = new Color(0.0f, 1.0f, 0.0f);
	private Color bg_blue = new Color(0.0f, 0.125f, 1.0f);
	private Color bg_purple = new Color(0.5f, 0.0f, 1.0f);

	public virtual void Awake()
	{
		// An already set static is kept; only an unset one is looked up.
		if (!trance)
		{
			trance = (Hypnotic)FindObjectOfType(typeof(Hypnotic));
		}
		print("init" + name);
		if (UI_Load_New_Game.instance)
		{
			UI_Load_New_Game.load_game_progress = UI_Load_New_Game.load_game_progress + 1;
			UI_Load_New_Game.load_game_continue = 0;
			// A disabled component gets no Update calls, so flashes are not reverted until it is
			// enabled again.
			trance.enabled = false;
		}
	}

	public virtual void OnApplicationQuit()
	{
		trance = null;
	}

	public virtual void Start()
	{
		default_floor_tex = floor_textures_A[0];
		default_floor_offset = offset_1;
		default_floor_pulse = offset_2;
	}

	public virtual void Update()
	{
		// Maps GameEngine.bonus to a bank start of 0, 6, 12 or 18: a bonus of 5 gives floor(2.5) =
		// 2, times 6 = 12. The highest index used is 5 + 18 = 23, so floor_textures_A needs at
		// least 24 textures.
		bonus_level = checked((int)(Mathf.Clamp(Mathf.Floor(GameEngine.bonus * 0.5f), 0f, 3f) * 6));
		// Ends a flash once timeout has passed. Together with PulseArena, this is where resting
		// values set by LoadFloor or SetFloorState reach the material.
		if (counting == 1 && !(Time.time < timeout))
		{
			Floor_Material.mainTextureOffset = default_floor_offset;
			Floor_Material.mainTexture = default_floor_tex;
			counting = 0;
		}
	}

	public virtual void PulseArena()
	{
		Floor_Material.mainTextureOffset = default_floor_pulse;
		Floor_Material.mainTexture = default_floor_tex;
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void ShiftBrightness(Color new_color)
	{
		Floor_Material.color = new_color;
	}

	public virtual void LoadFloor(int floor_ID)
	{
		// Bank's first texture as fallback; an ID outside 1 to 6 keeps it with the previous
		// offsets.
		default_floor_tex = floor_textures_A[bonus_level];
		if (floor_ID == 0)
		{
			// Range excludes its upper bound, so a random floor is 1 to 6.
			floor_ID = UnityEngine.Random.Range(1, 7);
		}
		Hypnotic_Wall.trance.LoadWall(floor_ID);
		// IDs pair up on bank textures 1, 2 and 3, odd IDs taking offset_1/offset_2 and even IDs
		// offset_3/offset_4; bonus_level 6 with ID 4 selects texture 8.
		switch (floor_ID)
		{
		case 1:
			default_floor_tex = floor_textures_A[1 + bonus_level];
			default_floor_offset = offset_1;
			default_floor_pulse = offset_2;
			break;
		case 2:
			default_floor_tex = floor_textures_A[1 + bonus_level];
			default_floor_offset = offset_3;
			default_floor_pulse = offset_4;
			break;
		case 3:
			default_floor_tex = floor_textures_A[2 + bonus_level];
			default_floor_offset = offset_1;
			default_floor_pulse = offset_2;
			break;
		case 4:
			default_floor_tex = floor_textures_A[2 + bonus_level];
			default_floor_offset = offset_3;
			default_floor_pulse = offset_4;
			break;
		case 5:
			default_floor_tex = floor_textures_A[3 + bonus_level];
			default_floor_offset = offset_1;
			default_floor_pulse = offset_2;
			break;
		case 6:
			default_floor_tex = floor_textures_A[3 + bonus_level];
			default_floor_offset = offset_3;
			default_floor_pulse = offset_4;
			break;
		}
	}

	public virtual void SetFloorState(int state)
	{
		// State 0 gives the base wall with the first offset pair, state 1 the countdown wall with
		// the second; other values change nothing.
		switch (state)
		{
		case 0:
			Hypnotic_Wall.trance.LoadWall(0);
			default_floor_tex = floor_textures_A[bonus_level];
			default_floor_offset = offset_1;
			default_floor_pulse = offset_2;
			break;
		case 1:
			Hypnotic_Wall.trance.LoadWall(9);
			default_floor_tex = floor_textures_A[bonus_level];
			default_floor_offset = offset_3;
			default_floor_pulse = offset_4;
			break;
		}
	}

	public virtual void ResetFloor()
	{
		// The normal state needs the shield intact and no countdown running.
		if (GameEngine.data_shield_disabled == 0 && GameEngine.countdown_active == 0)
		{
			SetFloorState(0);
		}
		else
		{
			SetFloorState(1);
		}
	}

	public virtual void VideoStatic()
	{
		// Picks one of the four offsets, 1 to 4, on the bank's texture 4.
		int quadrant = UnityEngine.Random.Range(1, 5);
		Vector2 offset = default(Vector2);
		switch (quadrant)
		{
		case 1:
			offset = offset_1;
			break;
		case 2:
			offset = offset_2;
			break;
		case 3:
			offset = offset_3;
			break;
		case 4:
			offset = offset_4;
			break;
		}
		Floor_Material.mainTexture = floor_textures_A[4 + bonus_level];
		Floor_Material.mainTextureOffset = offset;
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void RaveHit()
	{
		// Twelve picks cover the four offsets on each of bank textures 5, 0 and 4, each pairing
		// equally likely.
		int pick = UnityEngine.Random.Range(1, 13);
		Vector2 offset = default(Vector2);
		Texture texture = default(Texture);
		switch (pick)
		{
		case 1:
			offset = offset_1;
			texture = floor_textures_A[5 + bonus_level];
			break;
		case 2:
			offset = offset_2;
			texture = floor_textures_A[5 + bonus_level];
			break;
		case 3:
			offset = offset_3;
			texture = floor_textures_A[5 + bonus_level];
			break;
		case 4:
			offset = offset_4;
			texture = floor_textures_A[5 + bonus_level];
			break;
		case 5:
			offset = offset_1;
			texture = floor_textures_A[bonus_level];
			break;
		case 6:
			offset = offset_2;
			texture = floor_textures_A[bonus_level];
			break;
		case 7:
			offset = offset_3;
			texture = floor_textures_A[bonus_level];
			break;
		case 8:
			offset = offset_4;
			texture = floor_textures_A[bonus_level];
			break;
		case 9:
			offset = offset_1;
			texture = floor_textures_A[4 + bonus_level];
			break;
		case 10:
			offset = offset_2;
			texture = floor_textures_A[4 + bonus_level];
			break;
		case 11:
			offset = offset_3;
			texture = floor_textures_A[4 + bonus_level];
			break;
		case 12:
			offset = offset_4;
			texture = floor_textures_A[4 + bonus_level];
			break;
		}
		Floor_Material.mainTexture = texture;
		Floor_Material.mainTextureOffset = offset;
		timeout = Time.time + duration;
		counting = 1;
	}

	/// <summary>
	/// Each coloured hit uses bank texture 5 with one fixed offset instead of a random one.
	/// </summary>
	public virtual void RaveHit_Pink()
	{
		Floor_Material.mainTextureOffset = offset_4;
		Floor_Material.mainTexture = floor_textures_A[5 + bonus_level];
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void RaveHit_Yellow()
	{
		Floor_Material.mainTextureOffset = offset_1;
		Floor_Material.mainTexture = floor_textures_A[5 + bonus_level];
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void RaveHit_Blue()
	{
		Floor_Material.mainTextureOffset = offset_3;
		Floor_Material.mainTexture = floor_textures_A[5 + bonus_level];
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void RaveHit_Red()
	{
		Floor_Material.mainTextureOffset = offset_2;
		Floor_Material.mainTexture = floor_textures_A[5 + bonus_level];
		timeout = Time.time + duration;
		counting = 1;
	}

	public virtual void Main()
	{
	}
}
