/*
 * Pairs a damage-over-time amount with a duration in turns.
 */
using UnityEngine;

public class DoT
{
    public float damage;
    public int duration;

    public DoT(float p_damage, int duration)
    {
        damage = p_damage;
        this.duration = duration;
    }
}
