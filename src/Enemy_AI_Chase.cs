/*
 * Runs a pooled enemy that waits behind a spawn marker, then homes in on the player ship until a
 * bullet, ramming or a nearby blast kills it. OnEnable resets state, scales points and attack
 * speed by GameEngine modifiers, places a spawn marker and parks the enemy at z -50. After one
 * second Update calls Activate. From then on Update ramps speed and pulses scale with the
 * heartbeat, and LateUpdate spins the enemy and eases it toward GameEngine.shipTransform. All
 * three death paths share the exploding flag and end in Entity_Manager.Despawn.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Chase : MonoBehaviour
{
    public GameObject enemy_explosion;
    public GameObject enemy_explosion_2;
    public GameObject Blast_Radius;
    public GameObject Enemy_Debris;
    public GameObject Enemy_Pickup;
    public GameObject Spawn_Marker;
    public int num_debris = 1;
    public int hover_depth;
    private float attack_speed = 0.1f;
    public string accent_color = "pink";
    private float points = 10;
    public string enemy_type = "diamond";
    private Transform enemyTransform;
    private Vector3 enemyScale;
    private GameObject newDebris;
    private Vector3 debris_position;
    private GameObject newExplosion;
    private GameObject newPickup;
    private GameObject newSpawnMarker;
    /// <summary>
    /// Guard flag, 0 or 1. Every death path sets it before doing any work, so a second bullet,
    /// trigger or chained Explode in the same life scores nothing. OnEnable clears it for the next
    /// pooled use.
    /// </summary>
    private int exploding = 0;
    private float blast_force = 10;
    private float blast_radius = 5;
    /// <summary>
    /// Stays 0 during the spawn delay and becomes 1 after Activate. Only at 1 does the enemy pulse,
    /// ramp its speed, move or rotate.
    /// </summary>
    private int enemy_active = 0;
    private float spawn_time;
    private float spawn_interval = 1;
    private float next_update;
    private float rotation_speed;
    private Vector3 rotation_vector;
    public static GameEngine global = GameEngine.instance;

    public virtual void OnEnable()
    {
        exploding = 0;
        enemy_active = 0;
        // Decide the attack speed of the enemy ship.
        points = 10;
        // Reset before scaling so a reused object does not compound the modifier: with a modifier
        // of 2 it is 10 * 2 = 20 on every spawn, not 40 on the second.
        points *= GameEngine.points_modifier;
        if (enemy_type == "diamond")
        {
            attack_speed = GameEngine.attack_speed_D;
        }
        if (enemy_type == "cross")
        {
            attack_speed = GameEngine.attack_speed_C;
        }
        if (enemy_type == "tri")
        {
            attack_speed = GameEngine.attack_speed_Tri;
            // Only the tri type gets a random factor. For example, a base of 0.2 and a roll of 2.5
            // give 0.5 before the difficulty modifier. An enemy_type matching none of the three
            // keeps whatever attack_speed it already had.
            attack_speed *= UnityEngine.Random.Range(0.5f, 5.0f);
        }
        attack_speed *= GameEngine.difficulty_modifier;
        enemyTransform = transform;
        // Captured only while still zero, that is on the first enable, so the base scale survives
        // pooled reuse even if the object was despawned mid-pulse at 1.5 times its size.
        if (enemyScale == Vector3.zero) enemyScale = enemyTransform.localScale;
        newSpawnMarker = (GameObject)GameObject.Instantiate(Spawn_Marker, enemyTransform.position, Quaternion.identity);
        Vector3 position = enemyTransform.position;
        // The spawn marker stays at the spawn point while the enemy itself waits at z -50. Update
        // moves the enemy to hover_depth once it is active.
        position.z = -50.0f;
        enemyTransform.position = position;
        spawn_time = Time.time + spawn_interval;
        // The first speed ramp comes 14 seconds after enabling; after that Update schedules one
        // every 7 seconds.
        next_update = Time.time + 14;
        // The integer overload gives a whole number from 50 to 99 degrees per second.
        rotation_speed = UnityEngine.Random.Range(50, 100);
        // Integer Random.Range excludes its maximum, so n and p run from 1 to 99. That means 50 of
        // 99 values reverse the spin, and p splits 33/33/33 between the y axis, the x axis and the
        // diagonal (1, 1, -1).
        int n = UnityEngine.Random.Range(1, 100);
        if (n <= 50)
        {
            rotation_speed *= -1;
        }
        int p = UnityEngine.Random.Range(1, 100);
        if (p <= 33)
        {
            rotation_vector = new Vector3(0, 1, 0);
        }
        else
        {
            if (p >= 34 && p <= 66)
            {
                rotation_vector = new Vector3(1, 0, 0);
            }
            else
            {
                rotation_vector = new Vector3(1, 1, -1);
            }
        }
    }

    public virtual void Update()
    {
        if (enemy_active == 0)
        {
            if (!(Time.time < spawn_time))
            {
                Activate();
            }
        }
        if (enemy_active == 1)
        {
            if (!(Time.time < next_update))
            {
                next_update = Time.time + 7;
                // The ramps compound: after two of them the speed is 1.125 * 1.125 = 1.265625
                // times its starting value.
                attack_speed *= 1.125f;
            }
            if (!(Time.time < AudioController.next_heartbeat))
            {
                // 1.5 times enemyScale during the beat, until the else branch restores enemyScale.
                transform.localScale = enemyScale * 1.5f;
            }
            else
            {
                transform.localScale = enemyScale;
            }
            Vector3 position = enemyTransform.position;
            position.z = hover_depth;
            enemyTransform.position = position;
        }
    }

    public virtual void LateUpdate()
    {
        if (enemy_active == 1)
        {
            if (GameEngine.player_ship_alive != 0)
            {
                if (GameEngine.shipTransform != null)
                {
                    enemyTransform.Rotate(rotation_vector * rotation_speed * Time.deltaTime);
                    // Lerping by attack_speed * deltaTime moves a fraction of the remaining
                    // distance each frame, so the approach slows near the ship. At 0.1 and 60
                    // frames per second that is about 0.17% of the gap per frame.
                    enemyTransform.position = Vector3.Lerp(enemyTransform.position, GameEngine.shipTransform.position, attack_speed * Time.deltaTime);
                    Vector3 position = enemyTransform.position;
                    position.z = hover_depth;
                    enemyTransform.position = position;
                }
            }
        }
    }

    public virtual void Activate()
    {
        // Only tracers that exist at activation are excluded from collisions; tracers created
        // later are not.
        GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
        foreach (GameObject tracer in tracers)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), tracer.GetComponent<Collider>());
        }
        enemy_active = 1;
    }

    public virtual void Explode()
    {
        if (exploding == 0)
        {
            // Skips an enemy whose enemyTransform was never set by OnEnable.
            if (enemyTransform)
            {
                exploding = 1;
                GameEngine.instance.TrackPlayerKill();
                newExplosion = Entity_Manager.GetInstance().Spawn(enemy_explosion_2, enemyTransform.position, Quaternion.identity);
                // Chained kills here score full points, unlike the Fighter's doubled chain reward.
                // The pickup drops one unit below the enemy.
                GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
                newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0, -1, 0)), Quaternion.identity);
                Entity_Manager.GetInstance().Despawn(gameObject);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        // Ramming only counts while the ship has more than one hit point; at 1 or less this
        // handler does nothing. Ramming spawns no pickup and starts no chain reaction.
        if (collision.tag == "player_ship" && !(Ship_Controller.hit_points <= 1) && exploding == 0)
        {
            exploding = 1;
            Ship_Controller.instance.Shield_Hit();
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
            newExplosion = (GameObject)GameObject.Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject)GameObject.Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);

            // An accent_color outside these four flashes nothing.
            switch (accent_color)
            {
                case "pink" :
                    Hypnotic.trance.RaveHit_Pink();
                    break;
                case "yellow" :
                    Hypnotic.trance.RaveHit_Yellow();
                    break;
                case "blue" :
                    Hypnotic.trance.RaveHit_Blue();
                    break;
                case "red" :
                    Hypnotic.trance.RaveHit_Red();
                    break;
            }
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet" && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int)points, enemyTransform);
            newExplosion = (GameObject)GameObject.Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject)GameObject.Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
            // Chain reaction: every other collider within 5 units that is tagged enemy or
            // enemy_fighter and carries an ExplodeInvoker has Explode called on it.
            Collider[] nearby_colliders = Physics.OverlapSphere(enemyTransform.position, blast_radius);
            foreach (Collider nearby in nearby_colliders)
            {
                if (nearby.gameObject != gameObject)
                {
                    if (nearby.tag == "enemy" || nearby.tag == "enemy_fighter" && nearby.gameObject != gameObject)
                    {
                        if (nearby.gameObject != gameObject || nearby.tag == "debris")
                        {
                            if (nearby.gameObject.GetComponent(typeof(ExplodeInvoker)) != null)
                            {
                                (nearby.gameObject.GetComponent(typeof(ExplodeInvoker)) as ExplodeInvoker).Explode();
                            }
                        }
                    }
                }
            }
            if (accent_color == "pink")
            {
                Hypnotic.trance.RaveHit_Pink();
            }
            else
            {
                if (accent_color == "yellow")
                {
                    Hypnotic.trance.RaveHit_Yellow();
                }
                else
                {
                    if (accent_color == "blue")
                    {
                        Hypnotic.trance.RaveHit_Blue();
                    }
                    else
                    {
                        if (accent_color == "red")
                        {
                            Hypnotic.trance.RaveHit_Red();
                        }
                    }
                }
            }
            newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0, -1, 0)), Quaternion.identity);
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
}
