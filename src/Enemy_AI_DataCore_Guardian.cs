using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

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
        enemyTransform = this.transform;
        enemyScale = enemyTransform.transform.localScale;
    }

    public virtual void Update()
    {
        if (!(Time.time < AudioController.next_heartbeat))
        {
            // Steps by fixedDeltaTime though it runs in Update, so the spin per frame stays the
            // same whatever the frame rate.
            enemyTransform.Rotate(x_speed * Time.fixedDeltaTime, y_speed * Time.fixedDeltaTime, z_speed * Time.fixedDeltaTime);
            // Compounds by 1.5 on every frame inside the beat window until the else branch
            // restores it.
            this.transform.localScale = this.transform.localScale * 1.5f;
        }
        else
        {
            this.transform.localScale = enemyScale;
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
