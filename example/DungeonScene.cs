using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The dungeon scene "2DDungeonNavigation" and the initiative battle it loads,
/// "turnBasedCombatScene", as their scene files hold them.
/// </summary>
public static class DungeonScene
{
    public const string Name = "2DDungeonNavigation";
    public const string Battle = "turnBasedCombatScene";

    public static void Register() => Register(CombatScene.DebugParty());

    public static void Register(PlayerParty party)
    {
        SceneManager.Register(Name, () => BuildDungeon(party));
        SceneManager.Register(Battle, BuildBattle);
    }

    static void BuildDungeon(PlayerParty party)
    {
        var player = new GameObject("Player");
        player.AddComponent<NavMeshAgent>().isStopped = true;

        CamFollow follow = new GameObject("Main Camera").AddComponent<CamFollow>();
        follow.player = player;
        follow.offset = 10;
        follow.minX = -20;
        follow.maxX = 20;
        follow.minY = -15;
        follow.maxY = 15;

        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.sounds = CombatScene.Sounds("Theme", "Ambience", "SkillSelect", "MeleeHit1", "ShieldBash", "Heal", "GameOver", "Victory", "CharacterDeath");
        Assets.Set(audio, "MainMixer", new AudioMixer("Master"));

        DoubleSceneLoader loader = new GameObject("SceneLoader").AddComponent<DoubleSceneLoader>();
        var canvas = new GameObject("DungeonEventCanvas");
        canvas.AddComponent<DungeonEvent>();
        Button fight = Child(canvas, "Fight").AddComponent<Button>();
        fight.onClick.AddListener(() => loader.Load(Battle));
        fight.onClick.AddListener(() => canvas.SetActive(false));

        var knight = (PlayerUnit)typeof(PlayerParty).GetField("playerFront", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(party);
        EquipmentWindow equipment = new GameObject("EquipmentWindow").AddComponent<EquipmentWindow>();
        equipment.unit = knight;
        for (int id = 0; id < 2; id++)
        {
            EquipmentSlot slot = Child(equipment.gameObject, "EquipmentSlot" + id, 100 + 150 * id, 800).AddComponent<EquipmentSlot>();
            slot.id = id;
            slot.Setup(knight.GetAllItems()[id]);
        }
        CloseButton(equipment);

        Inventory inventory = new GameObject("InventoryWindow").AddComponent<Inventory>();
        Item[] items = { Assets.Item("Axe", knight.GetSkillAtIndex(0), knight.GetSkillAtIndex(1), "DamageModifier", 5f), Assets.Item("Wand", knight.GetSkillAtIndex(2), knight.GetSkillAtIndex(3), "HPModifier", 20f), null };
        for (int i = 0; i < items.Length; i++)
        {
            InventorySlot slot = Child(inventory.gameObject, "InventorySlot" + i, 600 + 150 * i, 800).AddComponent<InventorySlot>();
            Assets.Set(slot, "inventory", inventory);
            if (items[i] != null)
                slot.Setup(items[i]);
        }
        CloseButton(inventory);
    }

    static void BuildBattle()
    {
        var canvas = new GameObject("CombatCanvas");
        canvas.AddComponent<ButtonCommunicator>();
        Skills skills = canvas.AddComponent<Skills>();
        new GameObject("CombatSceneActivator").AddComponent<CombatSceneActivator>();

        var panels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            panels[i] = Child(canvas, "P" + (i + 1) + " Skills");
            Child(panels[i], "Attack").AddComponent<Button>().onClick.AddListener(skills.Attack_Simple);
            Child(panels[i], "Backrow").AddComponent<Button>().onClick.AddListener(skills.Attack_fromBackrow);
            Child(panels[i], "Heal").AddComponent<Button>().onClick.AddListener(skills.Heal_Simple);
            Child(panels[i], "Move").AddComponent<Button>().onClick.AddListener(skills.MovePlayer);
        }
        int[] initiatives = { 70, 80, 90, 50, 40, 30, 20, 10 };
        for (int i = 0; i < 8; i++)
        {
            bool hero = i < 3;
            GameObject unit = Child(canvas, hero ? "P" + (i + 1) : "E" + (i - 2), 200 + 150 * i, 400);
            unit.tag = hero ? "Player" : "Enemy";
            characterSheet sheet = unit.AddComponent<characterSheet>();
            unit.AddComponent<Button>().onClick.AddListener(sheet.GetHit);
            sheet.startInitiative = initiatives[i];
            sheet.speed = 10 - i;
            sheet.healthbar = Child(unit, "HealthBar", 0, 60);
            sheet.turnIndicator = Child(unit, "TurnIndicator", 0, 90);
            sheet.turnIndicator.SetActive(false);
            sheet.P1Skills = panels[0];
            sheet.P2Skills = panels[1];
            sheet.P3Skills = panels[2];
            sheet.mySkills = hero ? panels[i] : null;
        }
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y);
        return child;
    }

    static void CloseButton(BaseWindow window)
    {
        Child(window.gameObject, "Close" + window.name).AddComponent<Button>().onClick.AddListener(window.CloseWindow);
    }
}
