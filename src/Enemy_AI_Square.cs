using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Enemy_AI_Square : MonoBehaviour
{
    public GameObject enemy_explosion;
    
    public GameObject enemy_explosion_2;
    
    public GameObject Blast_Radius;
    
    public GameObject Enemy_Debris;
    
    public GameObject Enemy_Pickup;
    
    public int num_debris;
    
    public int hover_depth;
    
    private float attack_speed;
    
    public int rotation_speed;
    
    public string accent_color;
    
    private float points;
    
    private Transform enemyTransform;
    
    private Vector3 enemyScale;
    
    private GameObject newDebris;
    
    private Vector3 debris_position;
    
    private GameObject newExplosion;
    
    private GameObject newPickup;
    
    private int exploding;
    
    private float blast_force;
    
    private float blast_radius;
    
    private int enemy_active;
    
    private int new_move;
    
    private int new_direction;
    
    private int new_distance;
    
    private float x_move;
    
    private float y_move;
    
    private float next_update;
    
    public Enemy_AI_Square()
    {
        this.num_debris = 1;
        this.attack_speed = 0.1f;
        this.rotation_speed = 30;
        this.accent_color = "pink";
        this.points = 5f;
        this.blast_force = 10f;
        this.blast_radius = 5f;
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        this.exploding = 0;
        this.enemy_active = 0;
        this.enemyTransform = transform;
        // Scale is captured only on the first enable, so a pooled object that was despawned
        // mid-pulse does not keep the enlarged scale as its rest size.
        if (this.enemyScale == Vector3.zero)
            this.enemyScale = ((Transform) enemyTransform).transform.localScale;
        // Reset before multiplying, because OnEnable runs on every reuse from the pool and would
        // otherwise compound the modifier.
        this.points = 5f;
        this.points *= GameEngine.points_modifier;
        // Attack speed is reloaded from the engine on every enable, so later difficulty changes
        // reach reused enemies.
        this.attack_speed = GameEngine.attack_speed_T;
        this.attack_speed *= GameEngine.difficulty_modifier;
        GameObject[] enemy_ships = GameObject.FindGameObjectsWithTag("enemy");
        int i = 0;
        GameObject[] array = enemy_ships;
        int length = array.Length;
        while (i < length)
        {
            // Colliderless objects with the enemy tag are skipped; the Coerce calls below would
            // otherwise receive a missing collider.
            if (array[i] != (GameObject) gameObject
                && RuntimeServices.ToBool(array[i].collider))
                Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[i].collider, typeof (Collider)));
            i += 1;
        }
        GameObject[] enemy_tracer;
        enemy_tracer = GameObject.FindGameObjectsWithTag("tracer");
        i = 0;
        array = enemy_tracer;
        length = array.Length;
        while (i < length)
        {
            // Tracers are not filtered for a collider, unlike the enemy loop above.
            Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[i].collider, typeof (Collider)));
            i += 1;
        }
        // The first distance check waits five seconds after spawning.
        this.next_update = Time.time + 5f;
    }
    
    public virtual void Update()
    {
        if ((bool) (UnityEngine.Object) enemyTransform)
        {
            // At or past the beat time this fires on every frame until the audio side advances
            // next_heartbeat; the scale stays 1.325 times enemyScale.
            if (!(Time.time < AudioController.next_heartbeat))
            {
                ((Component) enemyTransform).transform.localScale = this.enemyScale * 1.325f;
                enemyTransform.Rotate(0f, 0f, 90f);
            }
            else
            {
                ((Component) enemyTransform).transform.localScale = this.enemyScale;
            }
            // Chasing uses new_direction from the last wander roll: 0..5 (six of ten values) lerps
            // along x, 6..9 along y.
            if (enemy_active == 1 && !(Time.time < AudioController.next_heartbeat))
            {
                Transform ship = GameEngine.shipTransform;
                if (new_direction <= 5)
                {
                    // A fraction of the remaining gap is closed per beat frame: with 0.1, a gap of
                    // 10 shrinks to 9.
                    float x = Mathf.Lerp(enemyTransform.position.x, ship.position.x, attack_speed);
                    Vector3 vector = enemyTransform.position;
                    vector.x = x;
                    enemyTransform.position = vector;
                }
                else
                {
                    float y = Mathf.Lerp(enemyTransform.position.y, ship.position.y, attack_speed);
                    Vector3 vector_2 = enemyTransform.position;
                    vector_2.y = y;
                    enemyTransform.position = vector_2;
                }
            }
            // Wander jumps are instant teleports of 5 units; new_move 0..5 picks the x axis, 6..9
            // the y axis, and new_direction 0..5 makes the step negative.
            if (enemy_active == 0 && !(Time.time < AudioController.next_heartbeat))
            {
                new_move = UnityEngine.Random.Range(0, 10);
                new_direction = UnityEngine.Random.Range(0, 10);
                new_distance = 5;
                if (new_move <= 5)
                {
                    x_move = new_distance;
                    y_move = 0;
                    if (new_direction <= 5)
                        x_move *= -1;
                }
                else
                {
                    y_move = new_distance;
                    x_move = 0;
                    if (new_direction <= 5)
                        y_move *= -1;
                }
                float x_1 =enemyTransform.position.x + x_move;
                Vector3 vector_4 = enemyTransform.position;
                Vector3 op_Explicit_1 = vector_4;
                float op_Explicit_2 = x_1;
                vector_4.x = (float) op_Explicit_2;
                enemyTransform.position = op_Explicit_1 = (Vector3) vector_4;
                float y_1 =enemyTransform.position.y + y_move;
                Vector3 vector_5 = enemyTransform.position;
                Vector3 op_Explicit_3 = vector_5;
                float op_Explicit_4 = y_1;
                vector_5.y = (float) op_Explicit_4;
                enemyTransform.position = op_Explicit_3 = (Vector3) vector_5;
                // Depth is pinned after each wander step so the enemy stays on its hover plane.
                int z = hover_depth;
                Vector3 vector_6 = enemyTransform.position;
                Vector3 op_Explicit_5 = vector_6;
                float op_Explicit_6 = z;
                vector_6.z = (float) op_Explicit_6;
                enemyTransform.position = op_Explicit_5 = (Vector3) vector_6;
            }
        }
    }
    
    /// <summary>
    /// Every five seconds, an active enemy 25 or more units from a live ship is removed without
    /// scoring.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (!(Time.time < next_update))
        {
            next_update = Time.time + 5f;
            if (enemy_active == 1
                && GameEngine.player_ship_alive != 0
                && (bool) (UnityEngine.Object) GameEngine.shipTransform)
            {
                Transform ship = GameEngine.shipTransform;
                float slot = Vector3.Distance((Vector3) enemyTransform.position, ship.position);
                if (slot >= 25f)
                    SelfDestruct();
            }
        }
    }
    
    /// <summary>
    /// Removal with no points or kill tracking, only a blast effect.
    /// </summary>
    public virtual void SelfDestruct()
    {
        newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.Blast_Radius, (Vector3) enemyTransform.position, Quaternion.identity);
        GameEngine.instance.RemoveEnemyShip();
        ((Entity_Manager) Entity_Manager.GetInstance()).Despawn((GameObject) gameObject);
    }
    
    /// <summary>
    /// Entry point for chain explosions; the exploding flag stops a second call in the same life
    /// from scoring twice.
    /// </summary>
    public virtual void Explode()
    {
        if (exploding == 0
            && (bool) (UnityEngine.Object) enemyTransform)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerKill();
            newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_explosion_2, (Vector3) enemyTransform.position, Quaternion.identity);
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            // The pickup is dropped one unit below the enemy.
            Vector3 slot = new Vector3((float) 0, (float) (-1), (float) 0);
            Vector3 op_Addition = slot;
            slot = (Vector3) enemyTransform.position;
            slot = (Vector3) ((Vector3) slot + (Vector3) op_Addition);
            newPickup = ((Entity_Manager) Entity_Manager.GetInstance()).Spawn(this.Enemy_Pickup, (Vector3) slot, Quaternion.identity);
            ((Entity_Manager) Entity_Manager.GetInstance()).Despawn((GameObject) gameObject);
        }
    }
    
    public virtual void OnTriggerEnter(Collider collision)
    {
        // Any contact with the ship switches to chasing, even when the shield branch below does
        // not run.
        if (((Component) collision).tag == "player_ship")
            enemy_active = 1;
        // Ramming only destroys this enemy while the ship has more than one hit point left.
        if (((Component) collision).tag == "player_ship"
            && Ship_Controller.hit_points > 1
            && exploding == 0)
        {
            exploding = 1;
            Ship_Controller.instance.Shield_Hit();
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_explosion, (Vector3) enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.Blast_Radius, (Vector3) enemyTransform.position, Quaternion.identity);
            Hypnotic.trance.RaveHit_Blue();
            ((Entity_Manager) Entity_Manager.GetInstance()).Despawn((GameObject) gameObject);
        }
    }
    
    /// <summary>
    /// Leaving the trigger returns the enemy to wandering.
    /// </summary>
    public virtual void OnTriggerExit(Collider collision)
    {
        if (((Component) collision).tag == "player_ship")
            enemy_active = 0;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty((object) collision.collider, "tag"), "bullet")
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_explosion, (Vector3) enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.Blast_Radius, (Vector3) enemyTransform.position, Quaternion.identity);
            // Neighbours within blast_radius that carry the enemy or enemy_fighter tag and have an
            // ExplodeInvoker are chain-exploded.
            Collider[] your_enemyTransform = Physics.OverlapSphere((Vector3) enemyTransform.position, blast_radius);
            int i = 0;
            Collider[] array = your_enemyTransform;
            int length = array.Length;
            while (i < length)
            {
                if (array[i].gameObject != (GameObject) gameObject)
                    if (((Component) array[i]).tag == "enemy"
                        || ((Component) array[i]).tag == "enemy_fighter"
                        && array[i].gameObject != (GameObject) gameObject)
                        if (array[i].gameObject != (GameObject) gameObject
                            || ((Component) array[i]).tag == "debris")
                            if (!RuntimeServices.EqualityOperator((object) ((Component) array[i]).gameObject.GetComponent(typeof (ExplodeInvoker)), (object) null))
                                ((ExplodeInvoker) ((Component) array[i]).gameObject.GetComponent(typeof (ExplodeInvoker))).Explode();
                // The flag was set before this loop, so a neighbour's chain cannot re-enter this
                // enemy.
                i++;
            }
            Hypnotic.trance.RaveHit_Pink();
            Vector3 slot = new Vector3((float) 0, (float) (-1), (float) 0);
            Vector3 op_Addition = slot;
            slot = (Vector3) enemyTransform.position;
            slot = (Vector3) ((Vector3) slot + (Vector3) op_Addition);
            newPickup = ((Entity_Manager) Entity_Manager.GetInstance()).Spawn(this.Enemy_Pickup, (Vector3) slot, Quaternion.identity);
            ((Entity_Manager) Entity_Manager.GetInstance()).Despawn((GameObject) gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
