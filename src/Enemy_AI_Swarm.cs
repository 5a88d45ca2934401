/*
 * Drives the lead object of a swarm, which drifts toward the player ship every frame and grows on
 * the audio beat. Update pins it to hover_depth with no rotation, and LateUpdate eases it toward
 * the ship at a rate scaled by frame time. A bullet hit scores it once and clears
 * GameEngine.swarm_active, so child objects stop regrouping. It then despawns every active
 * enemy_swarm object after staggered delays and despawns itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Swarm : MonoBehaviour
{
    public int hover_depth;
    
    public int num_to_spawn;
    
    private float attack_speed;
    
    [HideInInspector] public Transform swarmTransform;
    
    private Vector3 swarmScale;
    
    private GameObject newSpawn;
    
    private Vector3 spawn_position;
    
    private int exploding;
    
    private float interval;
    
    private float start_time;
    
    private GameObject newPickup;
    
    public GameObject Enemy_Pickup;
    
    public GameObject enemy_explosion;
    
    public GameObject Enemy_Swarm;
    
    /// <summary>
    /// Score for the leader. OnEnable resets it to 100 and scales it, so a points_modifier of 1.5
    /// gives 150.
    /// </summary>
    private int points;
    
    public Enemy_AI_Swarm()
    {
        this.num_to_spawn = 1;
        this.attack_speed = 0.25f;
        this.interval = 0.5f;
        this.points = 100;
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        exploding = 0;
        swarmTransform = transform;
        if (swarmScale == Vector3.zero)
            swarmScale = swarmTransform.localScale;
        // Reset before multiplying, so each reuse from the pool scales the base value once.
        points = 100;
        points = (int) (points * GameEngine.points_modifier);
        // attack_speed_S times difficulty_modifier, used as a per-second lerp rate in LateUpdate.
        attack_speed = GameEngine.attack_speed_S;
        attack_speed *= GameEngine.difficulty_modifier;
        GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
        foreach (GameObject tracer in tracers)
        {
            Physics.IgnoreCollision(collider, tracer.collider);
        }
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in enemies)
        {
            // Enemy-tagged objects without a collider are skipped. Tracers and defenses are passed
            // straight in, so each of them needs a collider.
            if (enemy.collider)
                Physics.IgnoreCollision(collider, enemy.collider);
        }
        GameObject[] defenses = GameObject.FindGameObjectsWithTag("enemy_defense");
        foreach (GameObject defense in defenses)
        {
            Physics.IgnoreCollision(collider, defense.collider);
        }
        start_time = Time.time;
    }
    
    public virtual void OnBecameInvisible()
    {
        // The renderer stays enabled: a disabled one gets no OnBecameVisible, so it would never
        // show again.
    }
    
    public virtual void OnBecameVisible()
    {
        renderer.enabled = true;
    }
    
    public virtual void Update()
    {
        // As with the other enemies, the swarm shows 1.5 times its rest scale while the beat time
        // has passed.
        if (!(Time.time < AudioController.next_heartbeat))
        {
            swarmTransform.localScale = swarmScale * 1.5f;
        }
        else
        {
            swarmTransform.localScale = swarmScale;
        }
        Vector3 position = swarmTransform.position;
        position.z = hover_depth;
        swarmTransform.position = position;
        // Resetting z and rotation each frame undoes any drift or spin from the previous frame,
        // such as from collisions.
        swarmTransform.rotation = Quaternion.identity;
    }
    
    public virtual void LateUpdate()
    {
        
        if (GameEngine.player_ship_alive != 0
            && GameEngine.shipTransform)
        {
            Transform ship = GameEngine.shipTransform;
            // Multiplying by Time.deltaTime makes the pull a rate. With attack_speed 0.25 and a
            // 0.02 s frame, each frame covers 0.5 percent of the gap, so the swarm approaches
            // smoothly and slows as it nears the ship.
            swarmTransform.position = Vector3.Lerp(swarmTransform.position, ship.position, attack_speed * Time.deltaTime);
        }
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet"
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip(points, swarmTransform);
            // Cleared before the members are despawned, so their Update stops moving them to the
            // leader's position.
            GameEngine.swarm_active = 0;
            Entity_Manager.GetInstance().Spawn(enemy_explosion, swarmTransform.position, Quaternion.identity);
            GameObject[] swarm_members = GameObject.FindGameObjectsWithTag("enemy_swarm");
            foreach (GameObject member in swarm_members)
            {
                // Random delays of 1 to 5 seconds stagger the members' removal.
                // FindGameObjectsWithTag returns only active objects.
                Entity_Manager.GetInstance().Despawn(member, UnityEngine.Random.Range(1f, 5f));
            }
            Hypnotic.trance.RaveHit_Blue();
            newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, swarmTransform.position + new Vector3(0, -1, 0), Quaternion.identity);
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
