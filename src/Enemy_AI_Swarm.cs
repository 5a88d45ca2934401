using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
        this.exploding = 0;
        swarmTransform = transform;
        if (swarmScale == Vector3.zero)
            swarmScale = ((Transform) swarmTransform).transform.localScale;
        // Reset before multiplying, so each reuse from the pool scales the base value once.
        this.points = 100;
        this.points = (int) (this.points * GameEngine.points_modifier);
        this.attack_speed = GameEngine.attack_speed_S;
        this.attack_speed *= GameEngine.difficulty_modifier;
        GameObject[] swarm_tracer = GameObject.FindGameObjectsWithTag("tracer");
        int i = 0;
        GameObject[] array = swarm_tracer;
        int length = array.Length;
        while (i < length)
        {
            Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[i].collider, typeof (Collider)));
            i += 1;
        }
        GameObject[] enemies_2 = GameObject.FindGameObjectsWithTag("enemy");
        int j = 0;
        array = enemies_2;
        length = array.Length;
        while (j < length)
        {
            if (RuntimeServices.ToBool(array[j].collider))
                Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[j].collider, typeof (Collider)));
            j += 1;
        }
        GameObject[] enemy_defense = GameObject.FindGameObjectsWithTag("enemy_defense");
        int k = 0;
        array = enemy_defense;
        length = array.Length;
        while (k < length)
        {
            Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[k].collider, typeof (Collider)));
            k += 1;
        }
        this.start_time = Time.time;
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
        // As with the other enemies, the swarm shows 1.5 times its rest scale while the beat time
        // has passed.
        if (!(Time.time < AudioController.next_heartbeat))
        {
            ((Component) swarmTransform).transform.localScale = swarmScale * 1.5f;
        }
        else
        {
            ((Component) swarmTransform).transform.localScale = swarmScale;
        }
        int z = hover_depth;
        Vector3 vector = swarmTransform.position;
        Vector3 op_Explicit = vector;
        float op_Explicit_1 = z;
        vector.z = (float) op_Explicit_1;
        swarmTransform.position = op_Explicit = (Vector3) vector;
        swarmTransform.rotation = Quaternion.identity;
    }
    
    public virtual void LateUpdate()
    {
        
        if (GameEngine.player_ship_alive != 0
            && (bool) (UnityEngine.Object) GameEngine.shipTransform)
        {
            Transform ship = GameEngine.shipTransform;
            // Framerate-scaled lerp: with attack speed 0.25 at 60 fps, about 0.4% of the gap
            // closes each frame.
            swarmTransform.position = Vector3.Lerp((Vector3) swarmTransform.position, ship.position, (float) (attack_speed * Time.deltaTime));
        }
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty((object) collision.collider, "tag"), "bullet")
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip(points, swarmTransform);
            // Cleared before the children are despawned so they stop snapping to the leader.
            GameEngine.swarm_active = 0;
            GameObject enemy_instance = ((Entity_Manager) Entity_Manager.GetInstance()).Spawn(enemy_explosion, swarmTransform.position, Quaternion.identity);
            GameObject[] swarm_boys = GameObject.FindGameObjectsWithTag("enemy_swarm");
            int i = 0;
            GameObject[] array = swarm_boys;
            int length = array.Length;
            while (i < length)
            {
                ((Entity_Manager) Entity_Manager.GetInstance()).Despawn(array[i].gameObject, UnityEngine.Random.Range(1f, 5f));
                i++;
            }
            Hypnotic.trance.RaveHit_Blue();
            Vector3 slot = new Vector3((float) 0, (float) (-1), (float) 0);
            Vector3 op_Addition = slot;
            slot = (Vector3) swarmTransform.position;
            slot = (Vector3) ((Vector3) slot + (Vector3) op_Addition);
            newPickup = ((Entity_Manager) Entity_Manager.GetInstance()).Spawn(this.Enemy_Pickup, (Vector3) slot, Quaternion.identity);
            ((Entity_Manager) Entity_Manager.GetInstance()).Despawn((GameObject) gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
