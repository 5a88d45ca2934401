/*
 * Handles a stationary enemy that absorbs bullets and is removed by bullet fire or by contact with
 * the player ship. OnCollisionEnter spends hit_points on bullet hits and explodes on the first
 * bullet after they reach zero, or at once when the ship touches it. The exploding flag keeps
 * either path from running twice. Each removal reports points to GameEngine, may flash Hypnotic in
 * the accent colour, and destroys the object instead of returning it to a pool.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_AI_Static : MonoBehaviour
{
    private int hit_points;
    
    public GameObject enemy_hit;
    
    public GameObject enemy_explosion;
    
    public AudioClip hit_sfx;
    
    private int exploding;
    
    public int points;
    
    public string accent_color;
    
    private int vfx_level;
    
    public Enemy_AI_Static()
    {
        // With 1 hit point the gate takes two bullets: the first drops hit_points to 0 and plays
        // hit effects, and the second explodes it.
        this.hit_points = 1;
        this.points = 10;
        this.accent_color = "red";
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        exploding = 0;
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in enemies)
        {
            if (enemy != gameObject)
                Physics.IgnoreCollision(collider, enemy.collider);
        }
        // Read once per enable, so a change to the vfx level applies only from the next enable.
        vfx_level = GameEngine.vfx_level;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "bullet")
        {
            if (hit_points >= 1)
            {
                Debug.Log("Gate Hit Points :" + hit_points);
                hit_points -= 1;
                GameEngine.instance.TrackPlayerHit();
                Instantiate(enemy_hit, transform.position, Quaternion.identity);
                audio.PlayOneShot(hit_sfx);
                Hypnotic.trance.RaveHit_Red();
            }
            else if (exploding == 0)
            {
                exploding = 1;
                Instantiate(enemy_explosion, transform.position, Quaternion.identity);
                GameEngine.instance.DestroyStaticEnemy(points);
                GameEngine.instance.TrackPlayerHit();
                GameEngine.instance.TrackPlayerKill();
                GameEngine.instance.AwardPoints(points);
                // Colours other than pink, yellow, blue and red produce no flash.
                if (accent_color == "pink")
                    Hypnotic.trance.RaveHit_Pink();
                else
                    if (accent_color == "yellow")
                        Hypnotic.trance.RaveHit_Yellow();
                    else
                        if (accent_color == "blue")
                            Hypnotic.trance.RaveHit_Blue();
                        else
                            if (accent_color == "red")
                                Hypnotic.trance.RaveHit_Red();
                Destroy(gameObject);
            }
        }
        // Contact with the ship ignores hit_points and removes the gate at once. Its colour flash
        // shows only at vfx_level 3.
        if (collision.collider.tag == "player_ship"
            && exploding == 0)
        {
            exploding = 1;
            Instantiate(enemy_explosion, transform.position, Quaternion.identity);
            GameEngine.instance.DestroyStaticEnemy(points);
            GameEngine.instance.AwardPoints(points);
            if (vfx_level == 3)
            {
                if (accent_color == "pink")
                    Hypnotic.trance.RaveHit_Pink();
                else
                    if (accent_color == "yellow")
                        Hypnotic.trance.RaveHit_Yellow();
                    else
                        if (accent_color == "blue")
                            Hypnotic.trance.RaveHit_Blue();
                        else
                            if (accent_color == "red")
                                Hypnotic.trance.RaveHit_Red();
            }
            Destroy(gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
