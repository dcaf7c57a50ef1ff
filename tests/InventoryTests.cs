/*
 * Exercises the dungeon's inventory and equipment windows on the debug party. It also tests the
 * tooltip that follows the pointer, the action camera that moves actors to anchors and back, and
 * the event that destroys a child object. Each drag goes through Program.Drag and is followed by a
 * second of play. Results are read from the slots' contents, from the item objects' positions and
 * from the knight shown in the equipment window.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// Throws when the slot is empty, so empty slots are checked through GetContent() directly.
    /// </summary>
    static Item Content(string slot) => GameObject.Find(slot).GetComponent<BaseItemSlot>().GetContent().Item;

    static PlayerParty LoadDungeon()
    {
        PlayerParty party = CombatScene.DebugParty();
        // The debug party is registered so that the dungeon's windows show its members.
        DungeonScene.Register(party);
        Load(DungeonScene.Name);
        return party;
    }

    [Fact]
    public void DraggingAnEquippedItemOntoAFullInventorySlotTradesThemAndReequipsTheUnit()
    {
        PlayerParty party = LoadDungeon();
        PlayerUnit knight = GameObject.Find("EquipmentWindow").GetComponent<EquipmentWindow>().unit;
        // Records the damage before the swap, to measure the item's effect.
        float damage = knight.GetAbsDamageModifier();

        // Sword is dragged onto the slot holding the Axe and the two trade places. The Axe's icon
        // and object settle in the equipment slot at (100, 800), and the inventory slot keeps just
        // one child.
        Assert.True(Program.Drag("Sword", "InventorySlot0"));
        Program.Pass(1);

        Assert.Equal("Axe", Content("EquipmentSlot0").GetName());
        Assert.Equal("AxeIcon", GameObject.Find("EquipmentSlot0").GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Sword", Content("InventorySlot0").GetName());
        Assert.Equal(new Vector3(100, 800), GameObject.Find("EquipmentSlot0").transform.GetChild(0).position);
        Assert.Equal(1, GameObject.Find("InventorySlot0").transform.childCount);
        Assert.Equal("Axe", knight.GetAllItems()[0].GetName());
        // The Axe adds 5 to the knight's damage modifier. The change reaches the party asset, as a
        // new PlayerPartyInstance shows.
        Assert.Equal(damage + 5, knight.GetAbsDamageModifier());
        Assert.Equal("Axe", new PlayerPartyInstance(party).playerFront.GetAllItems()[0].GetName());
    }

    [Fact]
    public void AnyOtherDropSnapsBack()
    {
        LoadDungeon();
        PlayerUnit knight = GameObject.Find("EquipmentWindow").GetComponent<EquipmentWindow>().unit;

        // Shield onto an empty inventory slot and Wand onto an occupied one are both refused. Each
        // item returns to its own slot and position.
        Program.Drag("Shield", "InventorySlot2");
        Program.Drag("Wand", "InventorySlot0");
        Program.Pass(1);

        Assert.Equal("Shield", Content("EquipmentSlot1").GetName());
        Assert.Equal(new Vector3(250, 800), GameObject.Find("Shield").transform.position);
        Assert.Null(GameObject.Find("InventorySlot2").GetComponent<BaseItemSlot>().GetContent());
        Assert.Equal("Wand", Content("InventorySlot1").GetName());
        Assert.Equal(new Vector3(750, 800), GameObject.Find("Wand").transform.position);
        Assert.Equal("Shield", knight.GetAllItems()[1].GetName());
    }

    [Fact]
    public void CloseButtonClosesItsWindow()
    {
        LoadDungeon();

        Click("CloseInventoryWindow");

        Assert.Null(GameObject.Find("InventoryWindow"));
        Assert.NotNull(GameObject.Find("EquipmentWindow"));
    }

    [Fact]
    public void TooltipFollowsThePointer()
    {
        LoadDungeon();
        mouseOverUI tooltip = new GameObject("Tooltip").AddComponent<mouseOverUI>();
        // The tooltip sits at the pointer plus offset2: (300, 400) + (10, -5) = (310, 395).
        tooltip.offset2 = new Vector3(10, -5);

        Input.mousePosition = new Vector3(300, 400);
        Program.Pass(0.1f);

        Assert.Equal(new Vector3(310, 395), tooltip.transform.position);
    }

    [Fact]
    public void ActionCameraMovesActorsToItsAnchorsAndBack()
    {
        LoadDungeon();
        ActionCamera stage = new GameObject("ActionCamera").AddComponent<ActionCamera>();
        stage.attackerPosition = new GameObject("AttackerAnchor");
        stage.attackerPosition.transform.position = new Vector3(10, 0);
        stage.defenderPositions[1] = new GameObject("DefenderAnchor");
        stage.defenderPositions[1].transform.position = new Vector3(0, -10);
        stage.movementSpeed = 2;
        var attacker = new GameObject("Attacker");
        var defender = new GameObject("Defender");

        // The calls are repeated, as they would be each frame, until attacker and defender reach
        // their anchors.
        for (int i = 0; i < 5; i++)
        {
            stage.MoveToAttackerPosition(attacker);
            stage.MoveToDefenderPosition(defender, 1);
        }
        Assert.Equal(new Vector3(10, 0), attacker.transform.position);
        Assert.Equal(new Vector3(0, -10), defender.transform.position);

        for (int i = 0; i < 8; i++)
        {
            stage.AttackerReturnToStartLocation(attacker);
            stage.DefenderReturnToStartLocation(defender, 1);
        }
        Assert.Equal(Vector3.zero, attacker.transform.position);
        Assert.Equal(Vector3.zero, defender.transform.position);

        // Moving from (10, 4) and returning at once lands back on (10, 4), so the start point is
        // taken when the move begins.
        attacker.transform.position = new Vector3(10, 4);
        stage.MoveToAttackerPosition(attacker);
        stage.AttackerReturnToStartLocation(attacker);
        Assert.Equal(new Vector3(10, 4), attacker.transform.position);
    }

    [Fact]
    public void KillKidEventDestroysTheKid()
    {
        LoadDungeon();
        var parent = new GameObject("Parent");
        var kid = new GameObject("Kid");
        kid.transform.SetParent(parent.transform);
        parent.AddComponent<ChildMurderer>().kid = kid;

        // KillKid is reached by name through SendMessage.
        parent.SendMessage("KillKid");
        Program.Pass(0.1f);

        // A destroyed UnityEngine.Object compares equal to null through Unity's == operator but is
        // not a null reference, so Assert.Null would not detect it.
        Assert.True(kid == null);
        Assert.NotNull(GameObject.Find("Parent"));
    }
}
