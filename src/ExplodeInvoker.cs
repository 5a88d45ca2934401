/*
 * Forwards an explode request to whichever enemy behaviours sit on the same object. Start looks up
 * each of nine component types once and keeps the results, and Explode calls Explode on every one
 * that was found, in the fixed order of the checks. More than one can be present, and each found
 * one is called. If Explode runs before Start, every cached field is still null and the call does
 * nothing.
 */
using System;

[Serializable]
public class ExplodeInvoker : UnityEngine.MonoBehaviour
{
    private Enemy_AI_Turret ai_turret;

    private Enemy_AI_Asteroid ai_asteroid;

    private Enemy_AI_Chase ai_chase;

    private Enemy_AI_Hypercube ai_hypercube;

    private Enemy_AI_Fighter ai_fighter;

    private Shield_Generator shield_generator;

    private Enemy_AI_Trapazoid ai_trapazoid;

    private Enemy_AI_Square ai_square;

    private Enemy_AI_Fighter_Advanced ai_fighter_advanced;

    public virtual void Start()
    {
        // GetComponent returns null for a type not attached to this GameObject, so absent
        // behaviours leave their field null; the lookups happen once here rather than on every
        // Explode.
        ai_turret = (Enemy_AI_Turret) GetComponent(typeof(Enemy_AI_Turret));
        ai_asteroid = (Enemy_AI_Asteroid) GetComponent(typeof(Enemy_AI_Asteroid));
        ai_chase = (Enemy_AI_Chase) GetComponent(typeof(Enemy_AI_Chase));
        ai_hypercube = (Enemy_AI_Hypercube) GetComponent(typeof(Enemy_AI_Hypercube));
        ai_fighter = (Enemy_AI_Fighter) GetComponent(typeof(Enemy_AI_Fighter));
        shield_generator = (Shield_Generator) GetComponent(typeof(Shield_Generator));
        ai_trapazoid = (Enemy_AI_Trapazoid) GetComponent(typeof(Enemy_AI_Trapazoid));
        ai_square = (Enemy_AI_Square) GetComponent(typeof(Enemy_AI_Square));
        ai_fighter_advanced = (Enemy_AI_Fighter_Advanced) GetComponent(typeof(Enemy_AI_Fighter_Advanced));
    }

    public virtual void Explode()
    {
        // Each null check skips a type this object lacks; a component destroyed after Start also
        // compares equal to null under Unity's equality operator, so it is skipped too.
        if (ai_turret != null)
        {
            ai_turret.Explode();
        }

        if (ai_asteroid != null)
        {
            ai_asteroid.Explode();
        }

        if (ai_chase != null)
        {
            ai_chase.Explode();
        }

        if (ai_hypercube != null)
        {
            ai_hypercube.Explode();
        }

        if (ai_fighter != null)
        {
            ai_fighter.Explode();
        }

        if (shield_generator != null)
        {
            // Shield_Generator.Explode has an empty body, so this call has no effect; the
            // generator's destruction comes from its own collision handling.
            shield_generator.Explode();
        }
        
        if (ai_trapazoid != null)
        {
            ai_trapazoid.Explode();
        }
        
        if (ai_square != null)
        {
            ai_square.Explode();
        }
        
        if (ai_fighter_advanced != null)
        {
            ai_fighter_advanced.Explode();
        }
    }
}
