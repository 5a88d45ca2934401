using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Enemy_AI_DataCore_Blade : MonoBehaviour
{
    private int exploding;
    public GameObject Guardian;
    public static GameEngine global = GameEngine.instance;

    public virtual void Start()
    {
        // Uses the enemies present at Start only; enemies spawned later can still collide with the
        // blade.
        GameObject[] m = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject ua in m)
        {
            if (ua != this.gameObject)
            {
                Physics.IgnoreCollision(GetComponent<Collider>(), ua.GetComponent<Collider>());
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        Debug.Log("///// HIT : " + collision.collider.tag + " /////");
        if (collision.collider.tag == "player_ship" && exploding == 0)
        {
            exploding = 1;
            Destroy(Guardian.gameObject);
        }
    }
}
