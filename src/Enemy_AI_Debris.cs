/*
 * Handles short-lived debris that spins and holds hover_depth until its timeout, then destroys
 * itself. A bullet hit before then scores it through GameEngine.DestroyDebris and spawns an
 * explosion.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Debris : MonoBehaviour
{
    public float hover_depth = 2.5f;
    [HideInInspector]
    public Transform enemyTransform;
    public GameObject enemy_explosion;
    private int rotation_speed = 10;
    private float timeout = 1.5f;
    private int exploding;
    private int points = 5;
    public static GameEngine global = GameEngine.instance;

    public virtual void OnEnable()
    {
        exploding = 0;
        enemyTransform = transform;
        // Ignores collisions with enemies, fighters and the player ship present when the debris is
        // enabled. Enemies and fighters without a collider are skipped.
        GameObject[] others = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in others)
        {
            if (enemy != gameObject && enemy.GetComponent<Collider>())
            {
                Physics.IgnoreCollision(GetComponent<Collider>(), enemy.GetComponent<Collider>());
            }
        }
        others = GameObject.FindGameObjectsWithTag("enemy_fighter");
        foreach (GameObject fighter in others)
        {
            if (fighter != gameObject && fighter.GetComponent<Collider>())
            {
                Physics.IgnoreCollision(GetComponent<Collider>(), fighter.GetComponent<Collider>());
            }
        }
        others = GameObject.FindGameObjectsWithTag("player_ship");
        foreach (GameObject ship in others)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), ship.GetComponent<Collider>());
        }
        // Turns the 1.5-second lifetime into an absolute deadline; for example, enabling at 10.0
        // gives 11.5.
        timeout = Time.time + timeout;
    }

    public virtual void Update()
    {
        // The debris is still spinning when Time.time equals the deadline and is destroyed on the
        // first frame after it.
        if (!(Time.time > timeout))
        {
            enemyTransform.Rotate(new Vector3(1, 1, 1) * (rotation_speed * Time.deltaTime));
            Vector3 position = enemyTransform.position;
            position.z = hover_depth;
            enemyTransform.position = position;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet" && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.DestroyDebris(points, enemyTransform);
            // The explosion is offset 2.5 units along z. The debris is destroyed rather than
            // returned to Entity_Manager.
            Entity_Manager.GetInstance().Spawn(enemy_explosion, (enemyTransform.position + new Vector3(0, 0, 2.5f)), Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
