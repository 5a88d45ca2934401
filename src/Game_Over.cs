/*
 * Waits about three seconds after starting, then hands the game-over sequence to the game engine.
 */
using System;
using UnityEngine;

[Serializable]
public class Game_Over : MonoBehaviour
{
	public static GameEngine global = GameEngine.instance;
	public int start_time;

	public virtual void Start()
	{
		start_time = (int)Time.time;
	}

	public virtual void Update()
	{
		if (!(Time.time < start_time + 3))
		{
			GameEngine.instance.StartCoroutine_Auto(GameEngine.instance.GameOver());
			// Destroying itself stops the coroutine from being started again each frame.
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
