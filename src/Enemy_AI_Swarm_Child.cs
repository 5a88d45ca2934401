/*
 * Drives one member of a swarm that clusters around the leader on each audio beat. While the beat
 * time has passed and GameEngine reports an active swarm, Update places it at a random offset of
 * up to half a unit in x and y around GameEngine.swarmTransform. It then pins z to hover_depth and
 * clears rotation. A bullet scores it once and destroys it outright.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Swarm_Child : MonoBehaviour
{
    public int hover_depth;
    
    private Transform enemyTransform;
    
    private Vector3 enemyScale;
    
    private float heartbeat_interval;
    
    private float next_heartbeat;
    
    private int exploding;
    
    public GameObject enemy_explosion;
    
    private int points;
    
    public Enemy_AI_Swarm_Child()
    {
        this.heartbeat_interval = AudioController.heartbeat_interval;
        this.next_heartbeat = AudioController.next_heartbeat;
        this.points = 25;
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        exploding = 0;
        enemyTransform = transform;
        if (enemyScale == Vector3.zero)
            enemyScale = enemyTransform.localScale;
        GameObject[] tracers = GameObject.FindGameObjectsWithTag("tracer");
        foreach (GameObject tracer in tracers)
        {
            Physics.IgnoreCollision(collider, tracer.collider);
        }
        // Reset before multiplying, so reuse from the pool does not compound the modifier.
        points = 25;
        // With a points_modifier of 1.5, 25 becomes 37.5 and truncates to 37.
        points = (int) (points * GameEngine.points_modifier);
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
        if (!(Time.time < AudioController.next_heartbeat))
        {
            enemyTransform.localScale = enemyScale * 1.5f;
            if (GameEngine.swarm_active == 1
                && GameEngine.swarmTransform)
            {
                Transform swarm = GameEngine.swarmTransform;
                // A new offset is rolled on every frame past the beat, so members jitter around
                // the leader instead of holding fixed places. With no active leader, they keep
                // their x and y positions.
                enemyTransform.position = swarm.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), 0);
            }
        }
        else
        {
            enemyTransform.localScale = enemyScale;
        }
        Vector3 position = enemyTransform.position;
        position.z = hover_depth;
        enemyTransform.position = position;
        enemyTransform.rotation = Quaternion.identity;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet"
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            // Points go to GameEngine through the same DestroyEnemyShip call the other ships use.
            // The object is then destroyed, not despawned to the pool.
            GameEngine.instance.DestroyEnemyShip(points, enemyTransform);
            Entity_Manager.GetInstance().Spawn(enemy_explosion, enemyTransform.position, Quaternion.identity);
            Hypnotic.trance.RaveHit_Blue();
            Destroy(gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
