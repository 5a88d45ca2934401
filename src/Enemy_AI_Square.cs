/*
 * Drives a pooled square enemy that grows and turns on each audio beat and moves only on beats.
 * While the player ship is outside its trigger, it hops five units in a random direction along x
 * or y. Once the ship enters, OnTriggerEnter sets enemy_active and beats instead pull it toward
 * the ship along one axis; OnTriggerExit clears it again. LateUpdate checks every five seconds and
 * self-destructs an active enemy that is 25 or more units from the ship. A bullet, contact with
 * the ship while the ship has more than one hit point, or an outside Explode call ends it once,
 * guarded by the exploding flag, and returns it to Entity_Manager.
 */
using System;
using UnityEngine;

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
    
    /// <summary>
    /// Score value passed to GameEngine on a kill. Each OnEnable resets it to 5 and scales it by
    /// points_modifier, and it is truncated to int when reported.
    /// </summary>
    private float points;
    
    private Transform enemyTransform;
    
    private Vector3 enemyScale;
    
    private GameObject newDebris;
    
    private Vector3 debris_position;
    
    private GameObject newExplosion;
    
    private GameObject newPickup;
    
    /// <summary>
    /// Once-only flag. After the first kill path runs it is 1, so a second bullet or trigger in the
    /// same life adds no extra score, effects or despawn; OnEnable resets it to 0.
    /// </summary>
    private int exploding;
    
    private float blast_force;
    
    private float blast_radius;
    
    /// <summary>
    /// Set to 1 while the player ship is inside this trigger. It switches Update from random hops
    /// to chasing the ship.
    /// </summary>
    private int enemy_active;
    
    private int new_move;
    
    /// <summary>
    /// Kept from the last random hop and reused while chasing: 0 to 5 chases along x, 6 to 9 along
    /// y.
    /// </summary>
    private int new_direction;
    
    private int new_distance;
    
    private float x_move;
    
    private float y_move;
    
    /// <summary>
    /// Time of the next distance check in LateUpdate. OnEnable sets it five seconds ahead, so a
    /// newly enabled enemy is not culled at once.
    /// </summary>
    private float next_update;
    
    /// <summary>
    /// Inspector defaults. OnEnable overwrites points and attack_speed, so changing them here has
    /// no lasting effect.
    /// </summary>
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
        exploding = 0;
        enemy_active = 0;
        enemyTransform = transform;
        // A zero scale marks the rest scale as not yet read, so the base is captured only on the
        // first enable. Later reuses from the pool keep it even if the object was disabled while
        // at 1.325 times size.
        if (enemyScale == Vector3.zero)
            enemyScale = enemyTransform.localScale;
        points = 5f;
        points *= GameEngine.points_modifier;
        // Chase fraction per beat is attack_speed_T times difficulty_modifier, so a larger
        // modifier closes more of the gap on each beat.
        attack_speed = GameEngine.attack_speed_T;
        attack_speed *= GameEngine.difficulty_modifier;
        GameObject[] enemy_ships = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in enemy_ships)
        {
            // Colliderless objects with the enemy tag are skipped; the call below would otherwise
            // receive a missing collider.
            if (enemy != gameObject && enemy.collider)
                Physics.IgnoreCollision(collider, enemy.collider);
        }
        // Each tracer's collider is passed straight to IgnoreCollision, so every object with this
        // tag needs a collider.
        GameObject[] enemy_tracers = GameObject.FindGameObjectsWithTag("tracer");
        foreach (GameObject tracer in enemy_tracers)
        {
            Physics.IgnoreCollision(collider, tracer.collider);
        }
        next_update = Time.time + 5f;
    }
    
    public virtual void Update()
    {
        if (enemyTransform)
        {
            // At or past the beat time this fires on every frame until the audio side advances
            // next_heartbeat; the scale stays 1.325 times enemyScale.
            if (!(Time.time < AudioController.next_heartbeat))
            {
                enemyTransform.localScale = enemyScale * 1.325f;
                // The 90 degree turn is applied on every frame past the beat, so the number of
                // turns per beat follows the frame count.
                enemyTransform.Rotate(0f, 0f, 90f);
            }
            else
            {
                enemyTransform.localScale = enemyScale;
            }
            if (enemy_active == 1 && !(Time.time < AudioController.next_heartbeat))
            {
                Transform ship = GameEngine.shipTransform;
                // Lerp moves the enemy by the fraction attack_speed of the remaining gap. With x
                // at 0, the ship at 10 and attack_speed 0.1, x becomes 1 on this call.
                if (new_direction <= 5)
                {
                    float x = Mathf.Lerp(enemyTransform.position.x, ship.position.x, attack_speed);
                    Vector3 position = enemyTransform.position;
                    position.x = x;
                    enemyTransform.position = position;
                }
                else
                {
                    float y = Mathf.Lerp(enemyTransform.position.y, ship.position.y, attack_speed);
                    Vector3 position = enemyTransform.position;
                    position.y = y;
                    enemyTransform.position = position;
                }
            }
            if (enemy_active == 0 && !(Time.time < AudioController.next_heartbeat))
            {
                // Integer Random.Range excludes the upper bound, giving 0 to 9. Values 0 to 5 pick
                // the x axis and 6 to 9 the y axis, so x is chosen six times in ten.
                new_move = UnityEngine.Random.Range(0, 10);
                new_direction = UnityEngine.Random.Range(0, 10);
                new_distance = 5;
                // Example: new_move 3 and new_direction 7 give x_move +5 and y_move 0; with
                // new_direction 2, x_move would be -5.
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
                Vector3 position = enemyTransform.position;
                position.x += x_move;
                enemyTransform.position = position;
                position = enemyTransform.position;
                position.y += y_move;
                enemyTransform.position = position;
                position = enemyTransform.position;
                // Pinning z to hover_depth keeps the enemy on its play plane after the hop.
                position.z = hover_depth;
                enemyTransform.position = position;
            }
        }
    }
    
    public virtual void LateUpdate()
    {
        // Runs at most once every five seconds. The ship checks keep it from reading a missing
        // ship transform.
        if (!(Time.time < next_update))
        {
            next_update = Time.time + 5f;
            if (enemy_active == 1
                && GameEngine.player_ship_alive != 0
                && GameEngine.shipTransform)
            {
                Transform ship = GameEngine.shipTransform;
                float distance = Vector3.Distance(enemyTransform.position, ship.position);
                if (distance >= 25f)
                    SelfDestruct();
            }
        }
    }
    
    public virtual void SelfDestruct()
    {
        // Removal without a kill: a blast effect and RemoveEnemyShip, with no points and no
        // pickup.
        newExplosion = (GameObject) Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
        GameEngine.instance.RemoveEnemyShip();
        Entity_Manager.GetInstance().Despawn(gameObject);
    }
    
    public virtual void Explode()
    {
        // Entry point for outside callers. The exploding check stops repeated calls from scoring
        // twice.
        if (exploding == 0
            && enemyTransform)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerKill();
            newExplosion = (GameObject) Instantiate(enemy_explosion_2, enemyTransform.position, Quaternion.identity);
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            // The pickup appears one unit below the enemy's position.
            newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position + new Vector3(0, -1, 0), Quaternion.identity);
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
    
    public virtual void OnTriggerEnter(Collider collision)
    {
        // Any contact with the player ship makes the enemy active, even when the shield branch
        // below does not run.
        if (collision.tag == "player_ship")
            enemy_active = 1;
        if (collision.tag == "player_ship"
            && Ship_Controller.hit_points > 1
            && exploding == 0)
        {
            exploding = 1;
            Ship_Controller.instance.Shield_Hit();
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            newExplosion = (GameObject) Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject) Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
            Hypnotic.trance.RaveHit_Blue();
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
    
    public virtual void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "player_ship")
            enemy_active = 0;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet"
            && exploding == 0)
        {
            exploding = 1;
            GameEngine.instance.TrackPlayerHit();
            GameEngine.instance.TrackPlayerKill();
            GameEngine.instance.DestroyEnemyShip((int) points, enemyTransform);
            newExplosion = (GameObject) Instantiate(enemy_explosion, enemyTransform.position, Quaternion.identity);
            newExplosion = (GameObject) Instantiate(Blast_Radius, enemyTransform.position, Quaternion.identity);
            // Chain blast. Taken together, the nested tests call Explode on every other collider
            // within blast_radius (5) that is tagged enemy or enemy_fighter and whose object has
            // an ExplodeInvoker.
            Collider[] nearby_colliders = Physics.OverlapSphere(enemyTransform.position, blast_radius);
            foreach (Collider nearby in nearby_colliders)
            {
                if (nearby.gameObject != gameObject)
                    if (nearby.tag == "enemy"
                        || nearby.tag == "enemy_fighter"
                        && nearby.gameObject != gameObject)
                        if (nearby.gameObject != gameObject
                            || nearby.tag == "debris")
                            if (nearby.gameObject.GetComponent(typeof (ExplodeInvoker)) != null)
                                ((ExplodeInvoker) nearby.gameObject.GetComponent(typeof (ExplodeInvoker))).Explode();
            }
            Hypnotic.trance.RaveHit_Pink();
            newPickup = Entity_Manager.GetInstance().Spawn(Enemy_Pickup, enemyTransform.position + new Vector3(0, -1, 0), Quaternion.identity);
            // Despawn comes last, because the effects and pickup above still read this enemy's
            // position.
            Entity_Manager.GetInstance().Despawn(gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
