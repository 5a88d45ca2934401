/*
 * Runs a guardian that spins at x_speed, y_speed and z_speed degrees per second and grows to 1.5
 * times its starting scale, but only once Time.time has reached AudioController.next_heartbeat.
 * Otherwise it sits still at its stored scale. Trigger and collision hits are only logged.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_DataCore_Guardian : MonoBehaviour
{
    private Transform enemyTransform;
    private Vector3 enemyScale;
    public float x_speed;
    public float y_speed;
    public float z_speed;
    public static GameEngine global = GameEngine.instance;

    public virtual void Start()
    {
        enemyTransform = transform;
        // Stored once in Start as the base size for the beat pulse.
        enemyScale = enemyTransform.localScale;
    }

    public virtual void Update()
    {
        if (!(Time.time < AudioController.next_heartbeat))
        {
            enemyTransform.Rotate(x_speed * Time.deltaTime, y_speed * Time.deltaTime, z_speed * Time.deltaTime);
            // 1.5 times the stored scale inside the beat window, until the else branch restores it.
            transform.localScale = enemyScale * 1.5f;
        }
        else
        {
            transform.localScale = enemyScale;
        }
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        Debug.Log("///// HIT : " + collision.tag + " /////");
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        Debug.Log("///// HIT : " + collision.collider.tag + " /////");
    }
}
