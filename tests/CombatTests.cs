/*
 * Drives the turn-based battle scene end to end. Each test builds a party and an encounter through
 * GameTest, loads the scene, and then clicks skills, units and buttons, with a second of play
 * after each click. It reads the outcome back from the model's CombatState, from the view's slots
 * and from the effect objects spawned beside each unit. Unit speeds decide who acts first, so most
 * tests give the hero speed 9 and the foes speed 1 or 2. The helpers find units by their clone
 * names, so every test gives its units distinct names.
 */
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// These are looked up again on each access, because each test loads the scene anew and the
    /// objects from an earlier load are gone.
    /// </summary>
    static CombatModel Model => Object.FindObjectOfType<CombatModel>();
    static CombatState State => Model.GetGameState();
    static CombatView View => Object.FindObjectOfType<CombatView>();

    /// <summary>A click on the slot at a battlefield position: names stay with slots when units swap.</summary>
    static void ClickAt(int pos)
    {
        View.GetSlot(pos).button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
        Program.Pass(1);
    }

    static bool Shows(string parent, string effect)
    {
        // Effects are searched under the unit's holder object. A missing holder gives false rather
        // than an exception, and an effect counts only while it is active, so a hidden marker
        // reads as not shown.
        GameObject holder = GameObject.Find(parent + "(Clone)VFXHolder");
        return holder != null && holder.transform.Cast<Transform>().Any(t => t.name == effect + "(Clone)" && t.gameObject.activeSelf);
    }

    /// <summary>
    /// Unlike Shows, this throws when the holder or the effect is missing. It returns the
    /// TextMeshPro text unparsed, so a 10-point hit reads as "10.0".
    /// </summary>
    static string Number(string parent, string effect)
        => GameObject.Find(parent + "(Clone)VFXHolder").transform.Cast<Transform>().First(t => t.name == effect + "(Clone)").GetComponentInChildren<TextMeshPro>().text;

    /// <summary>
    /// Gives the fill of the unit's health bar image: for example, 20/30 after a 10-point hit on a
    /// 30-hp foe.
    /// </summary>
    static float Bar(string unit) => GameObject.Find(unit + "(Clone)").GetComponentInChildren<HealthBar>().GetComponentInChildren<Image>().fillAmount;

    [Fact]
    public void BattleStartsWithSlotsBarsTurnOrderAndAnEnemyActingFirst()
    {
        CombatScene.Register();
        Load(CombatScene.Name);

        // Position 5 heads the order and is an enemy position, because enemies hold positions 3
        // and up. After that enemy's turn, the Ranger is the selected attacker.
        Assert.Equal(new[] { 5, 1, 3, 0, 2, 4 }, State.GetTurnOrder());
        Assert.Equal(6, GameObject.Find("Combat").GetComponentInChildren<CombatView>().transform.Cast<Transform>().Count(t => t.GetComponentInChildren<HealthBar>() != null));
        Assert.Equal("Ranger", State.GetSelectedAttacker().Getname());
        Assert.True(Shows("Ranger", "AttackerMarker"));
        Assert.Equal("ArrowIcon", GameObject.Find("Skill1").GetComponent<Image>().sprite.name);
        Assert.Equal(460, GameObject.Find("Mage(Clone)").transform.position.x);
        Assert.Equal(1460, GameObject.Find("Rat(Clone)").transform.position.x);
        // Enemies enter the battle at full health.
        Assert.Equal(CombatScene.DebugEncounter().enemy1.GetMaxHp(), State.GetEnemyParty()[0].GetHp());
    }

    [Fact]
    public void ChoosingASkillShowsItsStatsAndLightsItsTargets()
    {
        // Hero's speed 9 against the foe's 1 makes Hero act first, so the skill buttons belong to
        // Hero.
        Battle(Party(null, null, Player("Hero", 50, 9, Hit)), Foes(Enemy("Foe", 30, 1, Poke)));

        Click("Skill1");

        Assert.Equal(Hit.ToStatsString(), GameObject.Find("SkillInfo").GetComponent<Text>().text);
        Assert.True(Shows("Foe", "AttackableMarker"));
        Assert.False(Shows("Hero", "AttackableMarker"));
    }

    [Fact]
    public void AttackDealsDamageShowsTheHitAndPassesTheTurn()
    {
        Battle(Party(null, null, Player("Hero", 50, 9, Hit)), Foes(Enemy("Foe", 30, 1, Poke)));

        Click("Skill1");
        Click("Foe(Clone)");

        // One Hit takes 10 health: 30 becomes 20, the effect shows "10.0" and the bar shows 20/30.
        Assert.Equal(20, State.GetEnemyParty()[0].GetHp());
        Assert.Equal("10.0", Number("Foe", "HitEffect"));
        Assert.Equal(20f / 30f, Bar("Foe"), 3);
        // The second of play after the click also covers the foe's turn. Its Poke, with attach 0,
        // shows on Hero as a HealEffect, and then the turn is back with Hero.
        Assert.Equal("Hero", State.GetSelectedAttacker().Getname());
        Assert.True(Shows("Hero", "HealEffect"));
    }

    [Fact]
    public void TheDeadLeaveAndTheRestMoveUp()
    {
        Battle(Party(null, null, Player("Hero", 50, 9, Hit)), Foes(Enemy("Weak", 5, 1, Poke), Enemy("Strong", 30, 1, Poke)));
        float firstEnemySlot = GameObject.Find("Weak(Clone)").transform.position.x;

        Click("Skill1");
        Click("Weak(Clone)");

        // Weak, at 5 hp, dies to the 10-point hit and its object is destroyed; Strong then takes
        // over Weak's battlefield x.
        Assert.Null(GameObject.Find("Weak(Clone)"));
        Assert.Equal(firstEnemySlot, GameObject.Find("Strong(Clone)").transform.position.x);
        // The enemy party list keeps its order, so Strong stays at index 1, while on the
        // battlefield Strong now fills position 3, the first enemy position.
        Assert.Same(State.GetEnemyParty()[1], State.GetUnit(3));
    }

    [Fact]
    public void HealingAnAllyRaisesItsHealth()
    {
        PlayerUnit hurt = Player("Hurt", 50, 1, Hit);
        // Party slots run back, mid, front. With the back slot empty, GetPlayerParty()[0] is Hurt.
        Battle(Party(null, hurt, Player("Healer", 50, 9, Mend)), Foes(Enemy("Foe", 30, 2, Attack("Tap", 0f, Enemies, new[] { 2 }))));
        // Hurt starts at 20 of 50, so Mend's 10 brings it to 30 and shows "10.0".
        State.GetPlayerParty()[0].TakeDamage(30);

        Click("Skill1");
        Click("Hurt(Clone)");

        Assert.Equal(30, State.GetPlayerParty()[0].GetHp());
        Assert.Equal("10.0", Number("Hurt", "HealEffect"));
    }

    [Fact]
    public void MoveSwapsWithANeighbourOnlyAndEndsTheTurn()
    {
        // Back, Mid and Front stand at positions 0, 1 and 2, as the swap below confirms. Front, at
        // speed 9, moves first.
        Battle(Party(Player("Back", 50, 1, Hit), Player("Mid", 50, 2, Hit), Player("Front", 50, 9, Hit)), Foes(Enemy("Foe", 30, 3, Poke)));
        // The DoT checks that an effect travels with Front to its new position.
        State.GetPlayerParty()[2].AddDoT(new DoT(4, 2));

        Click("Move");
        // Back, at position 0, is not a neighbour of Front at 2, so the click is refused: Front
        // keeps the turn and move mode stays on.
        Click("Back(Clone)");
        Assert.Equal("Front", State.GetSelectedAttacker().Getname());
        Assert.True(Model.moveMode);

        // Clicking Mid swaps it with Front and ends Front's turn. The view moves Front's visual to
        // slot 1, under that slot's instance, at x 660.
        Click("Mid(Clone)");

        Assert.Equal("Front", State.GetUnit(1).Getname());
        Assert.Equal("Mid", State.GetUnit(2).Getname());
        Assert.Equal("Mid", State.GetSelectedAttacker().Getname());
        Assert.Equal(1, State.GetUnit(1).GetNumDots());
        Assert.Equal("Front(Clone)", View.GetSlot(1).GetVisualInstance().name);
        Assert.Same(View.GetSlot(1).GetInstance().transform, View.GetSlot(1).GetVisualInstance().transform.parent);
        Assert.Equal(660f, View.GetSlot(1).GetInstance().transform.position.x);

        // Mid, now at 2, swaps with position 1, and the turn passes to Back, the slowest unit.
        Assert.True(Program.Click("Move"));
        ClickAt(1);
        Assert.Equal("Back", State.GetSelectedAttacker().Getname());
    }

    [Fact]
    public void SkipPassesTheTurn()
    {
        Battle(Party(null, Player("Slow", 50, 2, Hit), Player("Fast", 50, 9, Hit)), Foes(Enemy("Foe", 30, 1, Poke)));

        // Skipping deals no damage. Slow, at speed 2, outranks the foe at 1 and takes the next
        // turn.
        Click("Skip");

        Assert.Equal("Slow", State.GetSelectedAttacker().Getname());
        Assert.Equal(30, State.GetEnemyParty()[0].GetHp());
    }

    [Fact]
    public void EnemyTurnHitsAValidTargetOrSkipsAndHandsThePartyOn()
    {
        // Claw reaches only position 2, the front.
        Skill claw = Attack("Claw", 1f, Enemies, new[] { 2 });
        Battle(Party(null, Player("Safe", 50, 1, Hit), Player("Front", 50, 2, Hit)), Foes(Enemy("Foe", 30, 9, claw)));

        // The foe, at speed 9, acts during the load: Front at position 2 drops from 50 to 40 and
        // Safe is untouched.
        Assert.Equal(50, State.GetPlayerParty()[0].GetHp());
        Assert.Equal(40, State.GetPlayerParty()[1].GetHp());
        // The damage is expected in the static starting party as well, there under playerMid.
        Assert.Equal(40, CombatModel.startingPlayerParty.playerMid.GetHp());
        Assert.Equal("Front", State.GetSelectedAttacker().Getname());

        // Fresh clears the statics from the first battle before the second battle is registered.
        Fresh();
        // Far aims at position 0, which is empty here, so the foe's turn passes without a hit and
        // Hero is selected.
        Battle(Party(null, null, Player("Hero", 50, 1, Hit)), Foes(Enemy("Foe", 30, 9, Attack("Far", 1f, Enemies, new[] { 0 }))));
        Assert.Equal("Hero", State.GetSelectedAttacker().Getname());
    }

    [Fact]
    public void WinAndDefeatScreens()
    {
        // Foe, at 5 hp, dies to one 10-point Hit, so the win screen shows.
        Battle(Party(null, null, Player("Hero", 50, 9, Hit)), Foes(Enemy("Foe", 5, 1, Poke)));
        Click("Skill1");
        Click("Foe(Clone)");
        Assert.NotNull(GameObject.Find("WinScreen"));
        Assert.Null(GameObject.Find("DefeatScreen"));

        Fresh();
        // The reverse case: Hero has 5 hp and faces a speed-9 foe whose Claw reaches every player
        // position, so the defeat screen shows without any click.
        Battle(Party(null, null, Player("Hero", 5, 1, Hit)), Foes(Enemy("Foe", 30, 9, Attack("Claw", 1f, Enemies, Players))));
        Assert.NotNull(GameObject.Find("DefeatScreen"));
        Assert.Null(GameObject.Find("WinScreen"));
    }

    [Fact]
    public void DotTicksWhenItsUnitsTurnComes()
    {
        // Poison has attach 0 and lays a DoT of 4 per tick for 2 turns.
        Skill poison = Attack("Poison", 0f, Players, Enemies, "dotTurns", 2, "dotDamageModifier", 4f);
        Battle(Party(null, null, Player("Hero", 50, 9, poison)), Foes(Enemy("Foe", 30, 1, Poke)));

        Click("Skill1");
        Click("Foe(Clone)");
        // The hit itself adds nothing. The second of play includes the foe's turn, where the DoT
        // ticks once: 30 becomes 26.
        Assert.Equal(26, State.GetEnemyParty()[0].GetHp());
        Click("Skip");
        // Skip hands the turn to the foe again. The second tick brings it to 22, and the spent DoT
        // is removed.
        Assert.Equal(22, State.GetEnemyParty()[0].GetHp());
        Assert.Equal(0, State.GetEnemyParty()[0].GetNumDots());
    }

    [Fact]
    public void WeaponsAreInTheHandsAndTheBackgroundIsPlaced()
    {
        CombatScene.Register();
        Load(CombatScene.Name);

        Spine.Skeleton knight = GameObject.Find("Knight(Clone)").GetComponentInChildren<SkeletonAnimation>().skeleton;
        Assert.Equal("SwordImage", knight.FindSlot("WeaponRightFront").Attachment.Name);
        Assert.Equal("ShieldImage", knight.FindSlot("WeaponLeftBack").Attachment.Name);
        Assert.Null(knight.FindSlot("WeaponRightBack").Attachment);
        // The forest background is instantiated under the object named Background.
        Assert.Equal("Background", GameObject.Find("ForestBackground(Clone)").transform.parent.name);
    }

    [Fact]
    public void ProtectionCritDodgeAndMiss()
    {
        // A crit chance of 1 makes every hit from Critter a crit.
        Skill crit = Attack("Crit", 1f, Players, Enemies, "critChance", 1f);
        // Speeds 9, 8 and 7 put Critter, Blind and Hitter ahead of both foes at speed 1, so three
        // clicks give three player turns in a row.
        Battle(Party(Player("Critter", 50, 9, crit), Player("Blind", 50, 8, Hit, "p_accuracy", 0.0), Player("Hitter", 50, 7, Hit)),
            Foes(Enemy("Armored", 100, 1, Poke, "p_baseDefenceModifier", 0.5), Enemy("Nimble", 100, 1, Poke, "p_dodgeModifier", 1.0)));

        Click("Skill1");
        Click("Armored(Clone)");
        // Against Armored's 0.5 defence, Critter's crit is expected to do 10, taking Armored from
        // 100 to 90.
        Assert.Equal(90, State.GetEnemyParty()[0].GetHp());
        Assert.Equal("10.0", Number("Armored", "HitEffect"));
        Click("Skill1");
        Click("Armored(Clone)");
        // Blind has accuracy 0 and misses, leaving Armored at 90.
        Assert.True(Shows("Armored", "MissEffect"));
        Click("Skill1");
        Click("Nimble(Clone)");
        // Nimble's dodge of 1 turns Hitter's hit into a dodge with no damage.
        Assert.True(Shows("Nimble", "DodgeEffect"));
        Assert.Equal(100, State.GetEnemyParty()[1].GetHp());
        Assert.Equal(90, State.GetEnemyParty()[0].GetHp());
    }

    [Fact]
    public void HealIsClampedAtZeroAndNeverDamages()
    {
        // Despite an attack modifier of 100 and a certain crit, the -0.01 attach must not turn the
        // heal into damage.
        Skill weak = Attack("WeakMend", -0.01f, Players, Players, "dotDamageModifier", 0f, "possibleAttackModifier", 100f, "critChance", 1f);
        Battle(Party(null, Player("Hurt", 50, 1, Hit), Player("Healer", 50, 9, weak)), Foes(Enemy("Foe", 30, 2, Poke)));
        State.GetPlayerParty()[0].TakeDamage(20);

        Click("Skill1");
        Click("Hurt(Clone)");

        // Hurt stays at 30 (50 less 20). The turn moves on to the foe at speed 2 and then to Hurt
        // at speed 1.
        Assert.Equal(30, State.GetPlayerParty()[0].GetHp());
        Assert.Equal("Hurt", State.GetSelectedAttacker().Getname());
    }

    [Fact]
    public void PushMovesTheTargetBackWithItsHitAndAreaHitsItsNeighbours()
    {
        // Push also moves its target one position back and lays a DoT of 4 for 2 turns.
        Skill push = Attack("Push", 1f, Players, Enemies, "pushDistance", 1, "dotTurns", 2, "dotDamageModifier", 4f);
        Skill blast = Attack("Blast", 1f, Players, Enemies, "aoeRadius", 1);
        Battle(Party(null, Player("Blaster", 50, 8, blast), Player("Pusher", 50, 9, push)),
            Foes(Enemy("A", 30, 1, Poke), Enemy("B", 30, 1, Poke), Enemy("C", 30, 1, Poke)));

        Click("Skill1");
        // Pusher, at speed 9, hits position 3. A goes back to 4 and B moves up to 3; A takes 10
        // (30 to 20) plus the DoT, and its bar and visual follow it to slot 4.
        ClickAt(3);
        Assert.Equal("B", State.GetUnit(3).Getname());
        Assert.Equal("A", State.GetUnit(4).Getname());
        Assert.Equal("A(Clone)", View.GetSlot(4).GetVisualInstance().name);
        Assert.Equal(20, State.GetUnit(4).GetHp());
        Assert.Equal(1, State.GetUnit(4).GetNumDots());
        Assert.Equal(20f / 30f, View.GetSlot(4).GetHealthBar().GetComponentInChildren<Image>().fillAmount, 3);

        Click("Skill1");
        // Blaster's blast on position 4, with radius 1, also hits positions 3 and 5.
        ClickAt(4);
        // B and C go from 30 to 20. A's 6 is 20, less the blast's 10, less one 4-point DoT tick
        // during the foes' turns in the same second.
        Assert.Equal(new double[] { 20, 6, 20 }, new[] { 3, 4, 5 }.Select(p => State.GetUnit(p).GetHp()));
    }

    [Fact]
    public void PartyInstanceKeepsBackAndFront()
    {
        // Builds the instance straight from a party asset, outside any scene.
        var party = new PlayerPartyInstance(Party(Player("Back", 50, 1, Hit), Player("Mid", 50, 1, Hit), Player("Front", 50, 1, Hit)));

        Assert.Equal("Back", party.playerBack.Getname());
        Assert.Equal("Front", party.playerFront.Getname());
        Assert.Equal(50, party.playerFront.GetHp());
    }

    [Fact]
    public void LastEnemysBarMovesWithAPlayerSlotEmpty()
    {
        // The back slot is empty and there are two enemies. Hitting the second enemy must move
        // Last's own bar, which is found by name.
        Battle(Party(null, Player("Hero", 50, 9, Hit), Player("Other", 50, 8, Hit)), Foes(Enemy("First", 30, 1, Poke), Enemy("Last", 30, 1, Poke)));

        Click("Skill1");
        Click("Last(Clone)");

        Assert.Equal(20, State.GetEnemyParty()[1].GetHp());
        Assert.Equal(20f / 30f, Bar("Last"), 3);
    }
}
