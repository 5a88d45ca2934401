/*
 * Plays a voice-over when something other than a bullet or the player ship enters this trigger. It
 * then stays quiet for five seconds, or until something leaves the trigger.
 */
using UnityEngine;

[System.Serializable]
public class Proximity_Detection : MonoBehaviour
{
	private Transform sensorTransform;
	private float current_time;
	private float timeout_1;
	private float warning_interval = 1f;
	private int sensor_1_armed;
	private int sensor_2_armed;
	public virtual void Awake ()
	{
		sensorTransform = transform;
		// Only the ships and walls that exist at Awake are ignored by this collider.
		foreach (var ship in GameObject.FindGameObjectsWithTag("player_ship"))
			Physics.IgnoreCollision(collider, ship.collider);
		foreach (var wall in GameObject.FindGameObjectsWithTag("arena_wall"))
			Physics.IgnoreCollision(collider, wall.collider);
	}
	public virtual void Update ()
	{
		// Timing uses AudioController's clock rather than Time.time, so timeout_1 is on that
		// clock's scale.
		current_time = AudioController.current_time;
		if (sensor_1_armed == 1 && current_time >= timeout_1)
			sensor_1_armed = 0;
	}
	public virtual void OnTriggerEnter (Collider proximity)
	{
		if (proximity.tag != "bullet" && proximity.tag != "player_ship")
		{
			if (sensor_1_armed == 0)
			{
				Audio_Ship_Nav.instance.StartCoroutine_Auto(Audio_Ship_Nav.instance.VoiceOver("voice_over_7"));
				// Blocks further voice-overs until Update sees the audio clock reach this time.
				timeout_1 = current_time + 5f;
				sensor_1_armed = 1;
			}
		}
	}
	public virtual void OnTriggerExit (Collider proximity)
	{
		// Any exit re-arms the sensor, including one by a bullet or ship.
		sensor_1_armed = 0;
	}
	public virtual void Main ()
	{
	}
}
