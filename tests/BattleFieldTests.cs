/*
 * Exercises BattleField and unit damage over time through the GameTest helpers. Most tests build
 * units, place them with Field and then check slot lookups, turn order, and what a death and swaps
 * do to slots. The last test ticks DoTs on a single enemy without a field.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BattleFieldTests : GameTest
{
    /// <summary>
    /// Calls ResetUnit on every unit first, then hands both lists to BattleField in the given
    /// order; the slot numbers asserted below depend on that order.
    /// </summary>
    static BattleField Field(PlayerUnit[] players, params EnemyUnit[] enemies)
    {
        foreach (PlayerUnit p in players) p.ResetUnit();
        foreach (EnemyUnit e in enemies) e.ResetUnit();
        return new BattleField(players.ToList(), enemies.ToList());
    }

    /// <summary>
    /// Three players fill slots 0 to 2 and the two enemies take 3 and 4, so slot 5 is empty and
    /// outside the field.
    /// </summary>
    [Fact]
    public void PositionsPutPlayersFromTheBackAndEnemiesFromThree()
    {
        PlayerUnit a = Player("A", 10, 1, Hit), c = Player("C", 10, 1, Hit);
        EnemyUnit x = Enemy("X", 10, 1, Poke), y = Enemy("Y", 10, 1, Poke);
        BattleField field = Field(new[] { a, Player("B", 10, 1, Hit), c }, x, y);

        Assert.Same(a, field.GetUnitAtPos(0));
        Assert.Same(c, field.GetUnitAtPos(2));
        Assert.Same(x, field.GetUnitAtPos(3));
        Assert.Same(y, field.GetUnitAtPos(4));
        Assert.Null(field.GetUnitAtPos(5));
        Assert.Equal(4, field.GetIndexOfAliveUnit(y));
        Assert.False(field.IsPosWithinMe(5));
    }

    [Fact]
    public void TurnOrderIsFastestFirstAndEqualSpeedsKeepListOrder()
    {
        BattleField field = Field(new[] { Player("Slow", 10, 2, Hit), Player("Fast", 10, 9, Hit), Player("Same", 10, 5, Hit) },
            Enemy("SameEnemy", 10, 5, Poke), Enemy("Fastest", 10, 12, Poke));

        Assert.Equal(new List<int> { 4, 1, 2, 3, 0 }, field.GetTurnOrder());
    }

    /// <summary>
    /// The death leaves slot 0 empty instead of moving Mid and Front up, and each swap exchanges
    /// the two named slots.
    /// </summary>
    [Fact]
    public void AfterAPlayerDiesPositionsAndSwapsStayShifted()
    {
        PlayerUnit dead = Player("Dead", 50, 1, Hit);
        BattleField field = Field(new[] { dead, Player("Mid", 50, 1, Hit), Player("Front", 50, 1, Hit) }, Enemy("A", 30, 1, Poke), Enemy("B", 30, 1, Poke));
        dead.TakeDamage(100);

        Assert.Equal("Mid", field.GetUnitAtPos(1).Getname());
        Assert.Equal("Front", field.GetUnitAtPos(2).Getname());
        Assert.Null(field.GetUnitAtPos(0));

        field.SwapUnits(1, 2);
        field.SwapUnits(3, 4);

        Assert.Equal("Front", field.GetUnitAtPos(1).Getname());
        Assert.Equal("Mid", field.GetUnitAtPos(2).Getname());
        Assert.Equal("B", field.GetUnitAtPos(3).Getname());
        Assert.Equal("A", field.GetUnitAtPos(4).Getname());
    }

    [Fact]
    public void DotsDealDamageCountDownAndDropWhenSpent()
    {
        EnemyUnit unit = Enemy("X", 50, 1, Poke);
        unit.ResetUnit();
        unit.AddDoT(new DoT(3, 1));
        unit.AddDoT(new DoT(5, 2));

        Assert.Equal(8, unit.ApplyDots());
        Assert.Equal(42, unit.GetHp());
        Assert.Equal(1, unit.GetNumDots());
        Assert.Equal(5, unit.ApplyDots());
        Assert.Equal(0, unit.GetNumDots());
        Assert.Equal(0, unit.ApplyDots());
    }
}
