using System.Collections.Generic;
using Xunit;

public class BattleFieldTests : GameTest
{
    static readonly Skill Hit = Attack("Hit", 1f, new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 });

    [Fact]
    public void PositionsPutPlayersFromTheBackAndEnemiesFromThree()
    {
        PlayerUnit a = Player("A", 10, 1, Hit), b = Player("B", 10, 1, Hit), c = Player("C", 10, 1, Hit);
        EnemyUnit x = Enemy("X", 10, 1, Hit), y = Enemy("Y", 10, 1, Hit);
        foreach (PlayerUnit p in new[] { a, b, c }) p.ResetUnit();
        x.ResetUnit();
        y.ResetUnit();
        var field = new BattleField(new List<PlayerUnit> { a, b, c }, new List<EnemyUnit> { x, y });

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
        PlayerUnit slow = Player("Slow", 10, 2, Hit), fast = Player("Fast", 10, 9, Hit), same = Player("Same", 10, 5, Hit);
        EnemyUnit sameEnemy = Enemy("SameEnemy", 10, 5, Hit), fastest = Enemy("Fastest", 10, 12, Hit);
        foreach (PlayerUnit p in new[] { slow, fast, same }) p.ResetUnit();
        sameEnemy.ResetUnit();
        fastest.ResetUnit();
        var field = new BattleField(new List<PlayerUnit> { slow, fast, same }, new List<EnemyUnit> { sameEnemy, fastest });

        Assert.Equal(new List<int> { 4, 1, 2, 3, 0 }, field.GetTurnOrder());
    }

    [Fact]
    public void DotsDealDamageCountDownAndDropWhenSpent()
    {
        EnemyUnit unit = Enemy("X", 50, 1, Hit);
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
