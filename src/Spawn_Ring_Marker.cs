/*
 * Shrinks a marker's X scale every frame for three seconds after it is enabled, then hands the
 * object to Entity_Manager to despawn.
 */
using System;

[Serializable]
public class Spawn_Ring_Marker : UnityEngine.MonoBehaviour
{
    private float timeout = 3.0f;
    private UnityEngine.Transform markerTransform;

    public virtual void OnEnable()
    {
        timeout = UnityEngine.Time.time + 3.0f;
        markerTransform = transform;
        var scale = markerTransform.localScale;
        scale.x = 1.0f;
        markerTransform.localScale = scale;
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.time <= timeout)
        {
            var scale = markerTransform.localScale;
            // Decay is per frame: at 60 frames per second, X falls to about 0.002 within one
            // second.
            scale.x *= 0.9f;
            markerTransform.localScale = scale;
        }
        else
        {
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
}
