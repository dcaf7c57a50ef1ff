/*
 * Plays the dungeon scene and the battle it loads when Fight is clicked. Heroes P1 to P3 and
 * enemies E1 to E5 are read through their characterSheet components under the CombatCanvas, target
 * availability through each unit's Button, and sounds through the AudioManager instance. After
 * Fight the turns run P3, P2, P1 and then the enemies, and P2 starts at 80, the StatCarrier value
 * set in GameTest. The file also covers the audio manager's volume and duplicates, and the camera
 * that follows the player in the dungeon.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DungeonTests : GameTest
{
    /// <summary>
    /// Only direct children of CombatCanvas are searched. First throws when the unit is gone, so
    /// destroyed units are checked with GameObject.Find instead.
    /// </summary>
    static GameObject Unit(string name) => GameObject.Find("CombatCanvas").transform.Cast<Transform>().First(t => t.name == name).gameObject;
    static characterSheet Sheet(string name) => Unit(name).GetComponent<characterSheet>();
    static bool Clickable(string name) => Unit(name).GetComponent<Button>().interactable;
    /// <summary>
    /// This is the damage the chosen skill will deal; a heal shows as a negative value.
    /// </summary>
    static float Damage => GameObject.Find("CombatCanvas").GetComponent<ButtonCommunicator>().damage;
    /// <summary>
    /// Throws if no sound has that name.
    /// </summary>
    static bool Playing(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source.isPlaying;

    /// <summary>Loads the dungeon and clicks Fight: the battle loads and P3, the quickest, gets the first turn.</summary>
    static void StartFight()
    {
        DungeonScene.Register();
        Load(DungeonScene.Name);
        Click("Fight");
    }

    [Fact]
    public void FightLoadsTheBattleOverTheDungeonAndUnloadTakesItAway()
    {
        StartFight();
        // The battle is loaded alongside the dungeon and made the active scene, while the
        // dungeon's Player object stays.
        Assert.True(SceneManager.GetSceneByName(DungeonScene.Battle).isLoaded);
        Assert.Equal(DungeonScene.Battle, SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));

        // Unloading goes through the DoubleSceneLoader. After a second the battle units are gone
        // and the dungeon is active again.
        Object.FindObjectOfType<DoubleSceneLoader>().Unload(DungeonScene.Battle);
        Program.Pass(1);
        Assert.False(SceneManager.GetSceneByName(DungeonScene.Battle).isLoaded);
        Assert.Null(GameObject.Find("P1"));
        Assert.Equal(DungeonScene.Name, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheFirstToReachHundredActsAndAnEnemyHitsTheHeroInSlotThree()
    {
        StartFight();
        Assert.NotNull(GameObject.Find("P3 Skills"));
        Assert.Null(GameObject.Find("P1 Skills"));
        Assert.True(Unit("P3").transform.GetChild(1).gameObject.activeSelf);

        // Each hero heals P1 in turn. P1 is already at 100, so its health does not change.
        foreach (string hero in new[] { "P3", "P2", "P1" })
        {
            Assert.True(Sheet(hero).yourTurn);
            Click("Heal");
            Click("P1");
        }
        // After the last hero's turn, E1's turn indicator is up, but no enemy has struck yet.
        Assert.True(Sheet("E1").turnIndicator.activeSelf);
        Assert.Equal(100, Sheet("P3").currentHP);

        // One more second lets E1 act: it takes 15 from P3 and leaves P1 alone.
        Program.Pass(1);
        Assert.Equal(85, Sheet("P3").currentHP);
        Assert.Equal(100, Sheet("P1").currentHP);
        Assert.False(Sheet("E1").turnIndicator.activeSelf);
    }

    [Fact]
    public void SkillsSetTheirTargetsAndDamage()
    {
        StartFight();
        Skills skills = Object.FindObjectOfType<Skills>();

        Click("Attack");
        // P3's Attack reaches E1, E2 and E4 at 50 damage; its Backrow reaches no enemy.
        Assert.Equal(new[] { true, true, false, true, false }, new[] { "E1", "E2", "E3", "E4", "E5" }.Select(Clickable));
        Assert.False(Clickable("P1"));
        Assert.Equal(50, Damage);

        Click("Backrow");
        Assert.DoesNotContain(true, new[] { "E1", "E2", "E3", "E4", "E5" }.Select(Clickable));

        Click("Heal");
        // Heal lights only the heroes, and the damage of -20 marks it as a heal.
        Assert.Equal(new[] { true, true, true, false }, new[] { "P1", "P2", "P3", "E1" }.Select(Clickable));
        Assert.Equal(-20, Damage);

        // The turn flags are switched by hand so that the skill methods, called directly, act for
        // P1. P1's backrow reaches E3 and E5 at 30, and its simple attack reaches none.
        Sheet("P3").yourTurn = false;
        Sheet("P1").yourTurn = true;
        skills.Attack_fromBackrow();
        Assert.Equal(new[] { false, false, true, false, true }, new[] { "E1", "E2", "E3", "E4", "E5" }.Select(Clickable));
        Assert.Equal(30, Damage);
        skills.Attack_Simple();
        Assert.DoesNotContain(true, new[] { "E1", "E2", "E3", "E4", "E5" }.Select(Clickable));
    }

    [Fact]
    public void MoveSwapsTheActingHeroWithTheClickedOne()
    {
        StartFight();
        // The positions are taken before the swap so the test can check that the two heroes trade
        // places.
        Vector3 p2 = Unit("P2").transform.position, p3 = Unit("P3").transform.position;

        Click("Move");
        // Only the other heroes can be chosen, not P3 itself.
        Assert.Equal(new[] { true, true, false }, new[] { "P1", "P2", "P3" }.Select(Clickable));
        Click("P2");

        Assert.Equal(p2, Unit("P3").transform.position);
        Assert.Equal(p3, Unit("P2").transform.position);
        Assert.Equal(80, Sheet("P2").currentHP);
        Assert.True(Playing("ShieldBash"));
    }

    [Fact]
    public void HitsSoundAndADeathClosesTheRanks()
    {
        StartFight();
        Vector3 third = Unit("E3").transform.position;
        // E3 starts at 30 so that P1's 30-point backrow kills it.
        Sheet("E3").currentHP = 30;

        Click("Attack");
        // P3's 50-point attack takes E2 from 100 to 50.
        Click("E2");
        Assert.Equal(50, Sheet("E2").currentHP);
        Assert.True(Playing("MeleeHit1"));

        Click("Heal");
        // P2 heals itself from 80 to 100.
        Click("P2");
        Assert.Equal(100, Sheet("P2").currentHP);
        Assert.True(Playing("Heal"));

        Click("Backrow");
        // P1's backrow kills E3: its object is destroyed and E4 takes E3's place.
        Click("E3");
        Assert.Null(GameObject.Find("E3"));
        Assert.Equal(third, Unit("E4").transform.position);
        Assert.True(Playing("CharacterDeath"));
    }

    [Fact]
    public void DefeatPlaysGameOver()
    {
        StartFight();
        // Only P3 stays alive, at 10 hp, and the pending damage is set to 50 so the next hit kills
        // it.
        Sheet("P1").currentHP = Sheet("P2").currentHP = 0;
        Sheet("P3").currentHP = 10;
        GameObject.Find("CombatCanvas").GetComponent<ButtonCommunicator>().damage = 50;

        // The hit ends the battle in defeat. Game-over music replaces the theme, the battle scene
        // stays loaded, and every enemy's initiative gain is 0.
        Sheet("P3").GetHit();

        Assert.True(Playing("GameOver"));
        Assert.False(Playing("Theme"));
        Assert.True(SceneManager.GetSceneByName(DungeonScene.Battle).isLoaded);
        Assert.All(new[] { "E1", "E2", "E3", "E4", "E5" }, e => Assert.Equal(0, Sheet(e).initiativeGain));

        Fresh();
        // The same defeat is reached through play: P3 attacks, and two seconds let the enemies
        // strike the last hero.
        StartFight();
        Sheet("P1").currentHP = Sheet("P2").currentHP = 0;
        Sheet("P3").currentHP = 10;
        Click("Attack");
        Click("E1");
        Program.Pass(2);
        Assert.True(Playing("GameOver"));
        Assert.All(new[] { "E1", "E2", "E3", "E4", "E5" }, e => Assert.Equal(0, Sheet(e).initiativeGain));
    }

    [Fact]
    public void VictoryKeepsHealthAndReturnsToTheDungeon()
    {
        StartFight();
        // Every enemy except E1 is at 0 hp and E1 is at 20, so one 50-point attack wins.
        foreach (string enemy in new[] { "E2", "E3", "E4", "E5" })
            Sheet(enemy).currentHP = 0;
        Sheet("E1").currentHP = 20;
        Sheet("P2").currentHP = 45;

        Click("Attack");
        Click("E1");

        Assert.True(Playing("Victory"));
        // Hero health is written back to StatCarrier, including P2's 45 and P3's 100.
        Assert.Equal(45, StatCarrier.SP2HP);
        Assert.Equal(100, StatCarrier.SP3HP);
        Assert.False(SceneManager.GetSceneByName(DungeonScene.Battle).isLoaded);
        Assert.False(GameObject.Find("Player").GetComponent<NavMeshAgent>().isStopped);
        Assert.NotNull(GameObject.Find("Fight"));
    }

    [Fact]
    public void TurnOrderRoundGivesHeroesTheirTurnAndEachEnemyOneStrike()
    {
        StartFight();
        // turnOrder is added by hand and wired to the skill panels that P1's sheet holds.
        turnOrder order = new GameObject("TurnOrder").AddComponent<turnOrder>();
        order.p1Skills = Sheet("P1").P1Skills;
        order.p2Skills = Sheet("P1").P2Skills;
        order.p3Skills = Sheet("P1").P3Skills;
        Sheet("P2").speed = Sheet("P1").speed;
        // Records total hero health before the round, to measure what the enemies take.
        float before = Sheet("P1").currentHP + Sheet("P2").currentHP + Sheet("P3").currentHP;

        order.newRound();

        float lost = before - (Sheet("P1").currentHP + Sheet("P2").currentHP + Sheet("P3").currentHP);
        Assert.True(Sheet("P1").yourTurn && Sheet("P2").yourTurn && Sheet("P3").yourTurn);
        Assert.True(order.p1Skills.activeSelf);
        // The loss is checked only as a multiple of 20 between 20 and 100, not as one exact total.
        Assert.InRange(lost, 20, 100);
        Assert.Equal(0, lost % 20);
    }

    [Fact]
    public void AudioManagerPlaysStopsKeepsOneInstanceAndSetsTheVolume()
    {
        DungeonScene.Register();
        Load(DungeonScene.Name);
        AudioManager audio = AudioManager.instance;
        Assert.True(Playing("Theme") && Playing("Ambience"));

        audio.Play("Victory");
        audio.Stop("Theme");
        // An unknown name goes to Play as well. The test expects no exception and no change to the
        // sounds already playing or stopped.
        audio.Play("NoSuchSound");
        Assert.True(Playing("Victory"));
        Assert.False(Playing("Theme"));

        var second = new GameObject("SecondAudio");
        // A second manager with its own Theme sound is destroyed within a tenth of a second, so
        // the first one stays the instance.
        second.AddComponent<AudioManager>().sounds = CombatScene.Sounds("Theme");
        Program.Pass(0.1f);
        Assert.Null(GameObject.Find("SecondAudio"));
        Assert.Same(audio, AudioManager.instance);

        audio.ChangeMainAudio(-20);
        // MainMixer is a private field, so reflection is used to read it and check the exposed
        // volume parameter.
        var mixer = (AudioMixer)typeof(AudioManager).GetField("MainMixer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(audio);
        Assert.True(mixer.GetFloat("volume", out float volume));
        Assert.Equal(-20, volume);
        // Sound sources are routed to the mixer's Master group.
        Assert.Equal("Master", audio.sounds[0].source.outputAudioMixerGroup.name);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinBounds()
    {
        DungeonScene.Register();
        Load(DungeonScene.Name);
        Transform player = GameObject.Find("Player").transform, camera = GameObject.Find("Main Camera").transform;

        player.position = new Vector3(5, 0, -3);
        Program.Pass(0.1f);
        // The camera keeps the player's x and z and sits at height 10.
        Assert.Equal(new Vector3(5, 10, -3), camera.position);

        player.position = new Vector3(30, 0, 40);
        Program.Pass(0.1f);
        // With the player out at x 30, z 40, the camera stops at the bounds x 20 and z 15.
        Assert.Equal(new Vector3(20, 10, 15), camera.position);
    }
}
