using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The battle scene "combat" as its scene and asset files hold it: the game manager, the combat
/// object with its view and input, the background, the debug party and the debug encounter.
/// </summary>
public static class CombatScene
{
    public const string Name = "combat";

    public static void Register() => Register(DebugParty(), DebugEncounter());

    public static void Register(PlayerParty party, Encounter encounter)
    {
        BackgroundPlacer.ToLoadBackground = Host.Prefab("ForestBackground");
        SceneManager.Register(Name, () => Build(party, encounter));
    }

    static void Build(PlayerParty party, Encounter encounter)
    {
        var manager = new GameObject("GameManager");
        manager.AddComponent<AudioManager>().sounds = Sounds("Theme", "Ambience", "MeleeHit1", "Heal");
        manager.AddComponent<ResourceHolderSingleton>().combatResources = new ResourceHolderSingleton.CombatResources
        {
            AttackableHighlighting = Host.Prefab("AttackableMarker"),
            AttackerHighlighting = Host.Prefab("AttackerMarker"),
            AttackedEffect = Effect("HitEffect"),
            DodgeEffect = Host.Prefab("DodgeEffect"),
            MissEffect = Host.Prefab("MissEffect"),
            HealEffect = Effect("HealEffect"),
        };

        var combat = new GameObject("Combat");
        CombatModel model = combat.AddComponent<CombatModel>();
        model.debugStartingPlayerParty = party;
        model.debugStartingEncounter = encounter;

        CombatView view = combat.GetComponent<CombatView>();
        view.ClickablePrefab = Host.Prefab("Clickable");
        view.ClickablePrefab.AddComponent<Button>();
        view.HealthBarPrefab = Host.Prefab("HealthBar");
        view.HealthBarPrefab.AddComponent<HealthBar>();
        var fill = new GameObject("Fill") { tag = "FillImage" };
        fill.AddComponent<Image>();
        fill.transform.SetParent(view.HealthBarPrefab.transform);
        view.SkillInfoText = new GameObject("SkillInfo").AddComponent<Text>();
        view.center = 960;
        view.height = 540;
        view.centerSpacing = 100;
        view.playerUnitSpacing = 200;
        view.enemyUnitSpacing = 200;

        CombatInput input = combat.GetComponent<CombatInput>();
        input.Skill1 = SkillButton(view, "Skill1", "Skill1Image");
        input.Skill2 = SkillButton(view, "Skill2", "Skill2Image");
        input.Skill3 = SkillButton(view, "Skill3", "Skill3Image");
        input.Skill4 = SkillButton(view, "Skill4", "Skill4Image");
        input.Move = new GameObject("Move").AddComponent<Button>();
        input.Skip = new GameObject("Skip").AddComponent<Button>();
        input.WinScreen = new GameObject("WinScreen");
        input.WinScreen.SetActive(false);
        input.defeatScreen = new GameObject("DefeatScreen");
        input.defeatScreen.SetActive(false);

        new GameObject("Background").AddComponent<BackgroundPlacer>();
    }

    public static Sound[] Sounds(params string[] names)
    {
        var sounds = new Sound[names.Length];
        for (int i = 0; i < names.Length; i++)
            sounds[i] = new Sound { name = names[i], clip = new AudioClip { name = names[i] }, volume = 1, pitch = 1, loop = i < 2 };
        return sounds;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Host.Prefab(name);
        var number = new GameObject("Number");
        number.AddComponent<TextMeshPro>();
        number.transform.SetParent(effect.transform);
        return effect;
    }

    static Button SkillButton(CombatView view, string name, string imageField)
    {
        var button = new GameObject(name);
        Assets.Set(view, imageField, button.AddComponent<Image>());
        return button.AddComponent<Button>();
    }

    /// <summary>A unit's idle prefab; a player's carries a skeleton with hand slots for weapons.</summary>
    public static GameObject Idle(string name, bool withSkeleton)
    {
        GameObject idle = Host.Prefab(name);
        if (withSkeleton)
            idle.AddComponent<SkeletonAnimation>().skeletonData = new SkeletonData(
                "WeaponRightFront", "WeaponRightBack", "WeaponRightDown", "WeaponLeftFront", "WeaponLeftBack", "WeaponLeftDown");
        return idle;
    }

    public static PlayerParty DebugParty()
    {
        Skill slash = Assets.Skill("Slash", 1f, Assets.Positions(1, 2), Assets.Positions(3, 4), "aoeRadius", 0);
        Skill bash = Assets.Skill("ShieldBash", 0.8f, Assets.Positions(2), Assets.Positions(3, 4), "aoeRadius", 0, "pushDistance", 1);
        Skill heal = Assets.Skill("Heal", -1.5f, Assets.Positions(0, 1, 2), Assets.Positions(0, 1, 2), "aoeRadius", 0, "possibleAttackModifier", 0.5f, "dotDamageModifier", 0f);
        Skill fireball = Assets.Skill("Fireball", 0.6f, Assets.Positions(0, 1), Assets.Positions(3, 4, 5, 6, 7), "aoeRadius", 1);
        Skill poison = Assets.Skill("Poison", 0.4f, Assets.Positions(0, 1, 2), Assets.Positions(3, 4, 5, 6, 7), "aoeRadius", 0, "dotTurns", 3, "dotDamageModifier", 4f);
        Skill arrow = Assets.Skill("Arrow", 0.9f, Assets.Positions(0, 1), Assets.Positions(4, 5, 6, 7), "aoeRadius", 0);
        Item sword = Assets.Item("Sword", slash, bash, "orientation", Item.ItemOrientation.FRONT);
        Item shield = Assets.Item("Shield", bash, heal, "ProtModifier", 0.1f);
        Item staff = Assets.Item("Staff", fireball, heal, "orientation", Item.ItemOrientation.DOWN);
        Item dagger = Assets.Item("Dagger", poison, slash);
        Item bow = Assets.Item("Bow", arrow, poison);
        return Assets.Make<PlayerParty>("DebugParty",
            "playerBack", Assets.Player("Mage", 60, 7, Idle("Mage", true), staff, dagger),
            "playerMid", Assets.Player("Ranger", 70, 9, Idle("Ranger", true), bow, dagger),
            "playerFront", Assets.Player("Knight", 100, 5, Idle("Knight", true), sword, shield));
    }

    public static Encounter DebugEncounter()
    {
        Skill claw = Assets.Skill("Claw", 1f, Assets.Positions(3, 4, 5), Assets.Positions(1, 2), "aoeRadius", 0);
        Skill spit = Assets.Skill("Spit", 0.3f, Assets.Positions(3, 4, 5, 6, 7), Assets.Positions(0, 1, 2), "aoeRadius", 0, "dotTurns", 2, "dotDamageModifier", 3f);
        Item claws = Assets.Item("Claws", claw, spit);
        return Assets.Make<Encounter>("DebugEncounter",
            "enemy1", Assets.Enemy("Goblin", 40, 8, Idle("Goblin", false), claws),
            "enemy2", Assets.Enemy("Orc", 60, 4, Idle("Orc", false), claws),
            "enemy3", Assets.Enemy("Rat", 25, 10, Idle("Rat", false), claws));
    }
}
