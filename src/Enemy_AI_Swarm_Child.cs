using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
        // These values are copied at construction and not read again.
        this.heartbeat_interval = AudioController.heartbeat_interval;
        this.next_heartbeat = AudioController.next_heartbeat;
        this.points = 25;
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        this.exploding = 0;
        enemyTransform = transform;
        if (enemyScale == Vector3.zero)
            enemyScale = ((Transform) enemyTransform).transform.localScale;
        GameObject[] enemy_tracer = GameObject.FindGameObjectsWithTag("tracer");
        int i = 0;
        GameObject[] array = enemy_tracer;
        int length = array.Length;
        while (i < length)
        {
            Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[i].collider, typeof (Collider)));
            i += 1;
        }
        // Reset before multiplying, so reuse from the pool does not compound the modifier.
        this.points = 25;
        this.points = (int) (this.points * GameEngine.points_modifier);
    }
    
    public virtual void OnBecameInvisible()
    {
        // The renderer stays enabled: a disabled one gets no OnBecameVisible, so it would never
        // show again.
    }
    
    public virtual void OnBecameVisible()
    {
        ((Component) this).renderer.enabled = true;
    }
    
    public virtual void Update()
    {
        if (!(Time.time < AudioController.next_heartbeat))
        {
            ((Component) enemyTransform).transform.localScale = this.enemyScale * 1.5f;
            if (GameEngine.swarm_active == 1
                && (bool) (UnityEngine.Object) GameEngine.swarmTransform)
            {
                Transform swarm = GameEngine.swarmTransform;
                // Placed at a random offset of up to half a unit in x and y around the leader.
                Vector3 vector = (Vector3) swarm.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), (float) 0);
                Vector3 slot_2 = vector;
                enemyTransform.position = (Vector3) slot_2;
            }
        }
        else
        {
            ((Component) enemyTransform).transform.localScale = this.enemyScale;
        }
        int z = hover_depth;
        Vector3 vector_1 = enemyTransform.position;
        Vector3 op_Explicit = vector_1;
        float op_Explicit_1 = z;
        vector_1.z = (float) op_Explicit_1;
        enemyTransform.position = op_Explicit = (Vector3) vector_1;
        enemyTransform.rotation = Quaternion.identity;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty((object) collision.collider, "tag"), "bullet")
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip(points, enemyTransform);
            GameObject enemy_instance = ((Entity_Manager) Entity_Manager.GetInstance()).Spawn(enemy_explosion, enemyTransform.position, Quaternion.identity);
            Hypnotic.trance.RaveHit_Blue();
            // Destroyed rather than despawned, so it does not return to the pool.
            UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
