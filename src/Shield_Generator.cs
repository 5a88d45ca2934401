/*
 * Runs a destructible objective that loses health to bullets and dies on contact with the player
 * ship, reporting remaining health as a percentage through GameEngine's static state. Start sets
 * health and score from the current level and points modifier, and turns off physics contact with
 * other enemy-tagged objects. Each bullet hit removes one hit point; once hit points are below 1,
 * the next bullet starts a destruction sequence, guarded by the exploding flag, that spawns
 * effects, awards points, starts GameEngine.DestroyShieldGenerator and destroys this object.
 */
using System;

[Serializable]
public class Shield_Generator : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject enemy_hit;

    public UnityEngine.GameObject enemy_explosion;

    public UnityEngine.GameObject Blast_Radius;

    public UnityEngine.GameObject Waypoint_Indicator;

    private UnityEngine.GameObject newExplosion;

    private int exploding;

    private float hit_points = 10;

    private float total_hit_points = 10;

    private float points = 100;

    public static GameEngine global = GameEngine.instance;

    void Start()
    {
        exploding = 0;
        var all_enemies = UnityEngine.GameObject.FindGameObjectsWithTag("enemy");
        foreach (UnityEngine.GameObject e in all_enemies)
        {
            if (e != gameObject)
            {
                UnityEngine.Physics.IgnoreCollision(collider, e.collider);
            }
        }
        
        // points due
        points = 100;
        points *= GameEngine.points_modifier;
        
        // Health scales with level: at level 3 both values are 13, so objective_percent starts at
        // 100.
        hit_points = 10 + GameEngine.level;
        total_hit_points = 10 + GameEngine.level;
    }

    void OnTriggerEnter(UnityEngine.Collider collision)
    {
        // Only acts while trace_started is 0; skill 2 or higher makes GameEngine trace from this
        // generator's position, while the percentage is reported on every such entry regardless of
        // skill.
        if ((collision.tag == "player_ship") && GameEngine.trace_started == 0)
        {
            if (GameEngine.player_skill >= 2)
            {
                GameEngine.instance.TracePlayerShip(0, transform.position);
            }

            GameEngine.objective_percent = (int) ((hit_points / total_hit_points) * 100);
        }
    }

    public virtual void Explode()
    {
    }

    void OnCollisionEnter(UnityEngine.Collision collision)
    {
        if (collision.collider.tag == "bullet")
        {
            // With a total of 10, the tenth hit leaves hit_points at 0 and objective_percent at 0;
            // the eleventh bullet takes the else branch and destroys the generator.
            if (hit_points >= 1)
            {
                hit_points--;
                GameEngine.objective_percent = (int) ((hit_points / total_hit_points) * 100);
                GameEngine.instance.TrackPlayerHit();
                UnityEngine.Object.Instantiate(enemy_hit, transform.position + new UnityEngine.Vector3(0, 0, 5), UnityEngine.Quaternion.identity);
                AudioController.instance.EnemyHitSFX();
                Hypnotic.trance.VideoStatic();
            }
            else
            {
                // Keeps the sequence from running twice if more collisions arrive before Destroy
                // takes effect at the end of the frame.
                if (exploding == 0)
                {
                    exploding = 1;
                    GameEngine.objective_percent = 0;
                    GameEngine.instance.TrackPlayerHit();
                    GameEngine.instance.TrackPlayerKill();
                    GameEngine.instance.KillTracers();
                    newExplosion = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(enemy_explosion, transform.position, UnityEngine.Quaternion.identity);
                    newExplosion = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Blast_Radius, transform.position, UnityEngine.Quaternion.identity);

                    Waypoint_Indicator.renderer.enabled = false;

                    Hypnotic.trance.VideoStatic();
                    // The coroutine runs on GameEngine.instance so it keeps going after this
                    // object is destroyed below.
                    GameEngine.instance.StartCoroutine_Auto(
                        GameEngine.instance.DestroyShieldGenerator()
                    );
                    GameEngine.instance.AwardPoints(points);
                    UnityEngine.Object.Destroy(gameObject);
                }
            }
        }
        
        // Player contact destroys the generator at once, whatever hit points remain.
        if (collision.collider.tag == "player_ship")
        {
            if (exploding == 0)
            {
                exploding = 1;
                GameEngine.objective_percent = 0;
                GameEngine.instance.TrackPlayerHit();
                GameEngine.instance.TrackPlayerKill();
                GameEngine.instance.KillTracers();
                newExplosion = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(enemy_explosion, transform.position, UnityEngine.Quaternion.identity);
                newExplosion = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Blast_Radius, transform.position, UnityEngine.Quaternion.identity);

                Waypoint_Indicator.renderer.enabled = false;

                GameEngine.instance.AwardPoints(points);
                Hypnotic.trance.VideoStatic();
                GameEngine.instance.StartCoroutine_Auto(
                    GameEngine.instance.DestroyShieldGenerator()
                );
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
