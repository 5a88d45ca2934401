/*
 * Acts as a data-core blade that destroys its Guardian object on its first collision with the
 * player ship. Start makes it ignore collisions with every other enemy-tagged object present at
 * that moment, and every collision is logged.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_DataCore_Blade : MonoBehaviour
{
    private int exploding;
    public GameObject Guardian;
    public static GameEngine global = GameEngine.instance;

    public virtual void Start()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in enemies)
        {
            if (enemy != gameObject)
            {
                Physics.IgnoreCollision(GetComponent<Collider>(), enemy.GetComponent<Collider>());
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
