using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
        this.hit_points = 1;
        this.points = 10;
        this.accent_color = "red";
    }
    
    public static GameEngine global = GameEngine.instance;
    
    public virtual void OnEnable()
    {
        this.exploding = 0;
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        int i = 0;
        GameObject[] array = enemies;
        int length = array.Length;
        while (i < length)
        {
            // Unlike the pooled enemies, colliders are not checked for presence here.
            if (array[i] != (GameObject) gameObject)
                Physics.IgnoreCollision((Collider) RuntimeServices.Coerce(((Component) this).collider, typeof (Collider)), (Collider) RuntimeServices.Coerce(array[i].collider, typeof (Collider)));
            i += 1;
        }
        this.vfx_level = GameEngine.vfx_level;
    }
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty((object) collision.collider, "tag"), "bullet"))
        {
            // With the default of 1, the first bullet only registers a hit and the second destroys
            // it.
            if (hit_points >= 1)
            {
                Debug.Log((object) RuntimeServices.op_Addition("Gate Hit Points :", (object) hit_points));
                hit_points -= 1;
                GameEngine.instance.TrackPlayerHit();
                GameObject enemy_spawn = (GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_hit, (Vector3) ((Component) this).transform.position, Quaternion.identity);
                AudioSource audio = ((Component) this).audio;
                audio.PlayOneShot(this.hit_sfx);
                Hypnotic.trance.RaveHit_Red();
            }
            else if (exploding == 0)
            {
                exploding = 1;
                UnityEngine.Object explosion = UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_explosion, (Vector3) ((Component) this).transform.position, Quaternion.identity);
                // Points are passed to DestroyStaticEnemy and also awarded directly through
                // AwardPoints.
                GameEngine.instance.DestroyStaticEnemy(this.points);
                GameEngine.instance.TrackPlayerHit();
                GameEngine.instance.TrackPlayerKill();
                GameEngine.instance.AwardPoints((float) this.points);
                // Colours other than the four listed give no colour effect.
                string op_Member = this.accent_color;
                if (op_Member == "pink")
                    Hypnotic.trance.RaveHit_Pink();
                else
                    if (op_Member == "yellow")
                        Hypnotic.trance.RaveHit_Yellow();
                    else
                        if (op_Member == "blue")
                            Hypnotic.trance.RaveHit_Blue();
                        else
                            if (op_Member == "red")
                                Hypnotic.trance.RaveHit_Red();
                UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
            }
        }
        // Ramming destroys it at once regardless of remaining hit points; the colour effect only
        // plays at vfx level 3.
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty((object) collision.collider, "tag"), "player_ship")
            && exploding == 0)
        {
            exploding = 1;
            UnityEngine.Object explosion_2 = UnityEngine.Object.Instantiate((UnityEngine.Object) this.enemy_explosion, (Vector3) ((Component) this).transform.position, Quaternion.identity);
            GameEngine.instance.DestroyStaticEnemy(this.points);
            GameEngine.instance.AwardPoints((float) this.points);
            if (vfx_level == 3)
            {
                string op_Member_1 = this.accent_color;
                if (op_Member_1 == "pink")
                    Hypnotic.trance.RaveHit_Pink();
                else
                    if (op_Member_1 == "yellow")
                        Hypnotic.trance.RaveHit_Yellow();
                    else
                        if (op_Member_1 == "blue")
                            Hypnotic.trance.RaveHit_Blue();
                        else
                            if (op_Member_1 == "red")
                                Hypnotic.trance.RaveHit_Red();
            }
            UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
        }
    }
    
    public virtual void Main()
    {
    }
}
