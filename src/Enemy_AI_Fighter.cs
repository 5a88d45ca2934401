/*
 * Runs a pooled fighter that steps straight toward the player ship while facing it, and dies to
 * bullets, ramming or a nearby blast. OnEnable clears the exploding flag, ignores current tracers
 * and scales points and attack speed by GameEngine modifiers. LateUpdate moves it each frame along
 * a vector refreshed every second frame and keeps it on hover_depth. Its death paths mirror
 * Enemy_AI_Chase but flash red instead of an accent colour, and a bullet kill can unlock
 * achievement 12 with a voice over.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Fighter : MonoBehaviour
{
    [HideInInspector]
    public Transform enemyTransform;
    [HideInInspector]
    public Transform target;
    public GameObject enemy_explosion;
    public GameObject enemy_explosion_2;
    public GameObject Blast_Radius;
    public GameObject Enemy_Debris;
    public GameObject Enemy_Pickup;
    public int hover_depth;
    private float attack_speed = 0.025f;
    public int rotation_speed = 100;
    public int num_debris = 1;
    private float points = 25;
    private GameObject newPickup;
    private float blast_force = 10;
    private float blast_radius = 5;
    private int exploding = 0;
    private Vector3 move_vector;
    private int update_counter = 0;
    public static GameEngine global = GameEngine.instance;

    public virtual void OnEnable()
    {
        exploding = 0;
        enemyTransform = transform;
        GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
        foreach (GameObject tracer in tracers)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), tracer.GetComponent<Collider>());
        }
        points = 25;
        // Reset to 25 before scaling so reuse does not compound the modifier.
        points *= GameEngine.points_modifier;
        // Apply the difficulty modifier to the attack speed.
        attack_speed = GameEngine.attack_speed_F;
        attack_speed *= GameEngine.difficulty_modifier;
    }

    public virtual void LateUpdate()
    {
        if (GameEngine.player_ship_alive != 0)
        {
            if (GameEngine.shipTransform != null)
            {
                target = GameEngine.shipTransform;
                // The counter starts at 0, so the first two frames move by a zero vector. After
                // that move_vector is recomputed every second frame, as the counter goes 2, then
                // 0, then is incremented to 1.
                if (update_counter == 2)
                {
                    move_vector = target.position - enemyTransform.position;
                    update_counter = 0;
                }
                update_counter++;
                // Each step is the full offset times attack_speed * deltaTime, so speed scales
                // with distance: 10 units away, at 0.05 and 60 frames per second, the fighter
                // moves about 0.008 units.
                enemyTransform.position = enemyTransform.position + move_vector * (attack_speed * Time.deltaTime);
                // Faces the ship using world x as the up direction.
                enemyTransform.LookAt(target.position, new Vector3(1, 0, 0));
            }
        }
        // Runs even when the ship is dead, so the fighter stays on its plane while idle.
        Vector3 position = enemyTransform.position;
        position.z = hover_depth;
        enemyTransform.position = position;
    }

    public virtual void Explode()
    {
        if (exploding == 0)
        {
            if (enemyTransform)
            {
                exploding = 1;
                GameEngine.instance.TrackPlayerKill();
                Entity_Manager.GetInstance().Spawn(enemy_explosion_2, enemyTransform.position, Quaternion.identity);
                // Chain kills through Explode score double: 25 points with a modifier of 1 give
                // 50.
                GameEngine.instance.DestroyEnemyFighter((int)(points * 2), enemyTransform);
                newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0, -1, 0)), Quaternion.identity);
                Entity_Manager.GetInstance().Despawn(gameObject);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        // Only counts when the ship has more than one hit point. Ramming drops no pickup and
        // starts no chain.
        if (collision.tag == "player_ship" && !(Ship_Controller.hit_points <= 1) && exploding == 0)
        {
            exploding = 1;
            Ship_Controller.instance.Shield_Hit();
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyFighter((int)points, enemyTransform);
            Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
            Hypnotic.trance.RaveHit_Red();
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
            Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
            GameEngine.instance.DestroyEnemyFighter((int)points, enemyTransform);
            // Uses the same blast chain as Enemy_AI_Chase: other colliders within 5 units tagged
            // enemy or enemy_fighter that have an ExplodeInvoker get Explode called.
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
            Hypnotic.trance.RaveHit_Red();
            newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, (enemyTransform.position + new Vector3(0, -1, 0)), Quaternion.identity);
            // Achievement 12 unlocks on a bullet kill only when a profile exists and
            // CheckAchievement(12) returns 0. The voice-over coroutine runs on
            // Audio_Ship_Nav.instance, so it is not tied to this fighter's despawn.
            if (Player_Profile.instance != null && Player_Profile.instance.CheckAchievement(12) == 0)
            {
                Player_Profile.instance.UnlockAchievement(12);
                Audio_Ship_Nav.instance.StartCoroutine_Auto(Audio_Ship_Nav.instance.VoiceOver("voice_over_10"));
            }
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
}
