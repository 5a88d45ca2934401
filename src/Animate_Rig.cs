using System;
using System.Collections;

[Serializable]
public class Animate_Rig : UnityEngine.MonoBehaviour
{
    public float hz_speed = 0.025f;

    public float vert_speed = 0.025f;

    public float z_speed = 0.025f;

    // Delay before moving in seconds
    public float delay;

    // How long to move in seconds. If 0, do not move after reaching target
    public float duration;

    public float autodestruct;

    private int moving;

    private float start_time;

    private float end_time;

    void Awake()
    {
        StartCoroutine_Auto(start_timer());
    }

    void Update()
    {
        if (moving != 0)
        {
            // Multiply by 60 fps time scale
            transform.Translate(new UnityEngine.Vector3(hz_speed, vert_speed, z_speed) * (60.0f * UnityEngine.Time.deltaTime));
            
            // Stop moving after duration has passed
            if (UnityEngine.Time.time >= end_time)
            {
                // Stop moving after duration is reached
                moving = 0;
                
                // Destroy parent rig after duration
                if (autodestruct == 1)
                {
                    UnityEngine.Object.Destroy(gameObject);
                }
            }
        }
    }

    public virtual IEnumerator start_timer()
    {
        if (delay == 0)
        {
            moving = 1;
        }
        else
        {
            yield return new UnityEngine.WaitForSeconds(delay);
            moving = 1;
        }

        start_time = UnityEngine.Time.time;
        end_time = start_time + duration;
    }
}
