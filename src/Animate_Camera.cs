using System;
using System.Collections;

[Serializable]
public class Animate_Camera : UnityEngine.MonoBehaviour
{
    public float hz_speed = 0.025f;

    public float vert_speed = 0.025f;

    public float z_speed = 0.025f;

    public float smooth;

    public int target_x;

    public int target_y;

    public int target_z;

    public int target_x_rot;

    public int target_y_rot;

    public int target_z_rot;

    // Delay before moving in seconds
    public int delay;

    // How long to move in seconds. If 0, do not move after reaching target
    public int duration;

    private int moving;

    /// <summary>
    /// Times are whole seconds, so end_time is truncated and the stop can come up to a second
    /// early.
    /// </summary>
    private int start_time;

    private int end_time;

    [UnityEngine.HideInInspector]
    public UnityEngine.Transform thisTransform;

    void Start()
    {
        thisTransform = transform;
        StartCoroutine_Auto(start_timer());
    }

    /// <summary>
    /// Two motions can run together: smooth eases toward the target pose, and duration drifts by
    /// fixed speeds per frame until end_time.
    /// </summary>
    void Update()
    {
        if (moving != 0)
        {
            if (smooth > 0)
            {
                // Lerp by deltaTime times smooth covers a fraction of the remaining gap each
                // frame, so it slows near the target and needs the 0.025 distance cut-off to stop.
                thisTransform.rotation = UnityEngine.Quaternion.Slerp(thisTransform.rotation, UnityEngine.Quaternion.Euler(target_x_rot, target_y_rot, target_z_rot), (UnityEngine.Time.deltaTime * smooth));
                thisTransform.position = UnityEngine.Vector3.Lerp(thisTransform.position, new UnityEngine.Vector3(target_x, target_y, target_z), (UnityEngine.Time.deltaTime * smooth));
                var dist = UnityEngine.Vector3.Distance(new UnityEngine.Vector3(target_x, target_y, target_z), thisTransform.position);
                if (dist <= 0.025f)
                {
                    // Reached destination, turn off movement
                    moving = 0;
                    // Enable mouse rotation when across the universe
                    UI_MouseOrbit.lock_to_target = 1;
                }
            }
            
            if (duration > 0)
            {
                // Fixed per-frame steps in local space, so speed depends on frame rate.
                thisTransform.Translate(hz_speed, vert_speed, z_speed);
                
                // Stop moving after duration has passed
                if (UnityEngine.Time.time >= end_time)
                {
                    // Stop moving after duration is reached
                    moving = 0;
                    
                    // Enable mouse rotation when across the universe
                    UI_MouseOrbit.lock_to_target = 1;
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

        start_time = (int)UnityEngine.Time.time;
        // Also adds duration into start_time; both end at the same value. Example: starting at 4.7
        // s with duration 3, both become 7.
        end_time = start_time += duration;
    }
}
