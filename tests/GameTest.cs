/*
 * Base class for the scene tests. Its constructor calls Fresh, and xUnit builds a new test class
 * instance for each test, so every test starts reset. Parallel runs are turned off because each
 * test resets the one shared engine and the static game state. The helpers build skills, units,
 * parties and encounters from assets, then load a scene and advance play by whole seconds. A test
 * can add name-value pairs after the defaults of any skill or unit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine and fresh game statics, as a new play session does, and
/// gives deterministic units: accuracy 1, dodge 0, protection 0, crit 0, no random part.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Battlefield positions are 0 to 2 for the party and 3 to 7 for enemies.
    /// </summary>
    protected static readonly int[] Players = { 0, 1, 2 };
    protected static readonly int[] Enemies = { 3, 4, 5, 6, 7 };
    protected static readonly Skill Hit = Attack("Hit", 1f, Players, Enemies);
    protected static readonly Skill Poke = Attack("Poke", 0f, Enemies, Players);
    /// <summary>
    /// With attach -1, Mend heals as much as Hit damages: 10 in the tests.
    /// </summary>
    protected static readonly Skill Mend = Attack("Mend", -1f, Players, Players, "dotDamageModifier", 0f);

    protected GameTest() => Fresh();

    protected static void Fresh()
    {
        Host.Reset();
        // A fixed seed makes every random roll the same on each run.
        Random.InitState(1);
        CombatModel.startingEncounter = null;
        CombatModel.startingPlayerParty = null;
        StatCarrier.SP1HP = StatCarrier.SP3HP = 100;
        // Sets the carried-over health: P2 starts at 80 and every other unit at 100.
        StatCarrier.SP2HP = 80;
        StatCarrier.SE1HP = StatCarrier.SE2HP = StatCarrier.SE3HP = StatCarrier.SE4HP = StatCarrier.SE5HP = 100;
    }

    protected static Skill Attack(string name, float attach, int[] from, int[] to, params object[] fields)
        => Assets.Skill(name, attach, Assets.Positions(from), Assets.Positions(to), Join(new object[] { "aoeRadius", 0, "possibleAttackModifier", 0f, "critChance", 0f }, fields));

    protected static PlayerUnit Player(string name, double hp, double speed, Skill skill, params object[] fields)
    {
        // The one item fills both of the player's item arguments.
        Item item = Assets.Item(name + "Item", skill, skill);
        return Assets.Player(name, hp, speed, CombatScene.Idle(name, true), item, item, Join(Sure, fields));
    }

    protected static EnemyUnit Enemy(string name, double hp, double speed, Skill skill, params object[] fields)
    {
        Item item = Assets.Item(name + "Item", skill, skill);
        return Assets.Enemy(name, hp, speed, CombatScene.Idle(name, false), item, Join(Sure, fields));
    }

    static readonly object[] Sure = { "p_accuracy", 1.0, "p_dodgeModifier", 0.0, "p_baseDefenceModifier", 0.0 };

    /// <summary>
    /// The defaults come first, followed by the test's own pairs.
    /// </summary>
    static object[] Join(object[] defaults, object[] fields)
    {
        var all = new System.Collections.Generic.List<object>(defaults);
        all.AddRange(fields);
        return all.ToArray();
    }

    protected static PlayerParty Party(PlayerUnit back, PlayerUnit mid, PlayerUnit front)
        => Assets.Make<PlayerParty>("Party", "playerBack", back, "playerMid", mid, "playerFront", front);

    protected static Encounter Foes(params EnemyUnit[] enemies)
    {
        var encounter = ScriptableObject.CreateInstance<Encounter>();
        encounter.enemy1 = enemies[0];
        encounter.enemy2 = enemies.Length > 1 ? enemies[1] : null;
        encounter.enemy3 = enemies.Length > 2 ? enemies[2] : null;
        return encounter;
    }

    /// <summary>Loads the battle scene with these units and plays its first second.</summary>
    protected static CombatState Battle(PlayerParty party, Encounter encounter)
    {
        CombatScene.Register(party, encounter);
        Load(CombatScene.Name);
        return Object.FindObjectOfType<CombatModel>().GetGameState();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // A scene load takes effect only once play runs, so every load is followed by a second of
        // play.
        Program.Pass(1);
    }

    /// <summary>A player's click, then a second of play.</summary>
    protected static void Click(string name)
    {
        // The name is the assertion message, so a failed click reports which object could not be
        // clicked.
        Assert.True(Program.Click(name), name);
        Program.Pass(1);
    }
}
