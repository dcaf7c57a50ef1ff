using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine and fresh game statics, as a new play session does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Random.InitState(1);
        CombatModel.startingEncounter = null;
        CombatModel.startingPlayerParty = null;
    }

    protected static Skill Attack(string name, float attach, int[] from, int[] to, params object[] fields)
        => Assets.Skill(name, attach, Assets.Positions(from), Assets.Positions(to), Join(new object[] { "aoeRadius", 0, "possibleAttackModifier", 0f, "critChance", 0f }, fields));

    protected static PlayerUnit Player(string name, double hp, double speed, Skill skill, params object[] fields)
    {
        Item item = Assets.Item(name + "Item", skill, skill);
        return Assets.Player(name, hp, speed, CombatScene.Idle(name, true), item, item, Join(new object[] { "p_accuracy", 1.0, "p_dodgeModifier", 0.0, "p_baseDefenceModifier", 0.0 }, fields));
    }

    protected static EnemyUnit Enemy(string name, double hp, double speed, Skill skill, params object[] fields)
    {
        Item item = Assets.Item(name + "Item", skill, skill);
        return Assets.Enemy(name, hp, speed, CombatScene.Idle(name, false), item, Join(new object[] { "p_accuracy", 1.0, "p_dodgeModifier", 0.0, "p_baseDefenceModifier", 0.0 }, fields));
    }

    static object[] Join(object[] defaults, object[] fields)
    {
        var all = new System.Collections.Generic.List<object>(defaults);
        all.AddRange(fields);
        return all.ToArray();
    }
}
