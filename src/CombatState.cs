/*
 * Holds one battle's state: the two party lists, the current index into the turn order, the
 * selected skill and a log of messages for the view. Each query builds a new BattleField from the
 * party lists, so positions and turn order follow the current lists, and SwapUnits writes
 * reordered lists back. Callers pick a skill with SetSkillIndex, check IsReadyToAttack or
 * CanAttack, act, then call EndTurn, and collect the queued messages with GetAndClearLog.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CombatState : IGameState
{
    private List<PlayerUnit> playerParty;
    private List<EnemyUnit> enemyParty;
    /// <summary>
    /// Current attacker's place in the turn order; attackerPos reads it modulo the order's length,
    /// and EndTurn wraps it back to 0.
    /// </summary>
    int attackerTurnOrderIndex;

    //selected params
    int attackerPos
    {
        // Resolves the current attacker's battlefield position, returning -1 when the turn order
        // is empty, before any modulo is taken. The inner loop moves the index past slots that are
        // off the field or empty, at most 9 steps. The outer loop repeats while the unit found is
        // not a player unit, and after 10 passes it stops and returns the current slot anyway.
        // Reading it can therefore advance attackerTurnOrderIndex.
        get
        {
            int timesCalled = 0;
            List<int> turnOrder = GetTurnOrder();
            do
            {
                timesCalled++;
                if (timesCalled > 10)
                {
                    break;
                }
                if (turnOrder.Count <= 0)
                {
                    return -1;
                }
                int guardCounter = 0;
                // Wraps an index above the count, e.g. index 6 with 4 entries becomes 2; the
                // lookups below also use modulo, so an index equal to the count maps to slot 0.
                if (attackerTurnOrderIndex > turnOrder.Count)
                {
                    attackerTurnOrderIndex %= turnOrder.Count;
                    Debug.LogError("this should never have happened");
                }
                BattleField battleField = GetCurrentBattleField();
                while ((!battleField.IsPosWithinMe(turnOrder[attackerTurnOrderIndex % turnOrder.Count]) || battleField.GetUnitAtPos(turnOrder[attackerTurnOrderIndex % turnOrder.Count])==null) && guardCounter<9)
                {
                    attackerTurnOrderIndex++;
                    guardCounter++;
                    if (guardCounter==9)
                    {
                        Debug.LogError("well... something went wrong here i dont understand at the time of writing");
                    }
                }
            } while (!GetUnit(turnOrder[attackerTurnOrderIndex % turnOrder.Count]).IsPlayerUnit());
            return turnOrder[attackerTurnOrderIndex % turnOrder.Count];
        }
    }
    /// <summary>
    /// Each access calls GetTurnOrder, which builds a new BattleField.
    /// </summary>
    List<int> TurnOrder { get => GetTurnOrder(); }
    /// <summary>
    /// -1 means no skill is chosen yet; IsReadyToAttack asks the attacker whether the index is
    /// valid.
    /// </summary>
    private int skillIndex = -1;
    /// <summary>
    /// Messages wait here for the view until GetAndClearLog hands them over.
    /// </summary>
    private List<Message.IMessage> Log = new();


    public CombatState(List<PlayerUnit> playerParty, Encounter encounter)
    {
        this.playerParty = playerParty;
        enemyParty = encounter.GetAllEnemysInOrder();
        // The copies carry the asset's unset hp, so the enemies start at full health.
        foreach (EnemyUnit enemy in enemyParty)
        {
            enemy.ResetUnit();
        }
        Debug.LogWarning("positions are counted from left to right and start at 0 instead of 1. so 7 is the out most to the right");
        // With attackerTurnOrderIndex still 0, this reads the first slot of the turn order.
        Debug.Log("started with attacker at pos: " + GetTurnOrder()[attackerTurnOrderIndex]);

    }

    public void SetSkillIndex(int index)
    {
        skillIndex = index;
    }

    public List<PlayerUnit> GetPlayerParty() { return playerParty; }

    public List<EnemyUnit> GetEnemyParty() { return enemyParty; }

    public List<EnemyUnit> GetAllAliveEnemys()
    {
        // Builds a new list on each call, in party order, so callers can add to it or remove from
        // it without touching enemyParty.
        List<EnemyUnit> aliveEnemys = new();
        foreach (EnemyUnit unit in enemyParty)
        {
            if (!unit.IsDead())
            {
                aliveEnemys.Add(unit);
            }
        }
        return aliveEnemys;
    }

    public List<PlayerUnit> GetAllAlivePlayers()
    {
        List<PlayerUnit> alivePlayers = new();
        foreach (PlayerUnit unit in playerParty)
        {
            if (!unit.IsDead())
            {
                alivePlayers.Add(unit);
            }
        }
        return alivePlayers;
    }

    public BattleField GetCurrentBattleField()
    {
        // A new BattleField is built from the current lists on every call, so changes made to it
        // are lost unless they are written back, as SwapUnits does.
        return new BattleField(playerParty, enemyParty);
    }


    public List<int> GetTurnOrder()
    {
        return GetCurrentBattleField().GetTurnOrder();
    }

    public Skill GetSelectedSkill()
    {
        // Gives null with a warning unless the attacker and skill index are valid; otherwise it
        // gives the skill at skillIndex of the unit at attackerPos.
        if (!IsReadyToAttack())
        {
            Debug.LogWarning("not yet valid to attack!");
            return null;
        }
        if (GetCurrentBattleField() == null)
        {
            Debug.LogWarning("No battlefield could be generated");
        }
        return GetCurrentBattleField().GetUnitAtPos(attackerPos).GetSkillAtIndex(skillIndex);
    }

    public IUnit GetUnit(int pos)
    {
        BattleField battleField = GetCurrentBattleField();
        // A position outside the field logs an error and gives null instead of throwing.
        if (battleField.IsPosWithinMe(pos))
        {
            return battleField.GetUnitAtPos(pos);
        }
        else
        {
            Debug.LogError("Pos " + pos + " is not within thebatlefleid?");
            return null;
        }
    }

    public Item GetSelectedItem()
    {
        // The item is the one GetSelectedItemIndex names. With fewer than two items the first is
        // always used, and an empty list throws.
        List<Item> allItems = GetCurrentBattleField().GetUnitAtPos(attackerPos).GetAllItems();
        if (GetSelectedItemIndex() == 0 || allItems.Count < 2)
        {
            return allItems[0];
        }
        else
        {
            return allItems[1];
        }
    }

    public List<Message.IMessage> GetAndClearLog()
    {
        // Hands over the current list and starts a new one, so the caller owns the returned
        // messages and later AddLog calls go to the new list.
        List<Message.IMessage> resultLog = Log;
        Log = new List<Message.IMessage>();
        return resultLog;
    }

    public int GetSelectedSkillIndex()
    {
        return skillIndex;
    }
    public int GetSelectedItemIndex()
    {
        // Skills 0 and 1 map to item 0 and every other index maps to item 1; for example,
        // skillIndex 3 selects item 1.
        if (skillIndex == 0 || skillIndex == 1) return 0;
        return 1;
    }
    public int GetSelectedAttackerPosition()
    {
        return attackerPos;
    }
    public IUnit GetSelectedAttacker()
    {
        return GetCurrentBattleField().GetUnitAtPos(attackerPos);
    }

    public bool IsReadyToAttack()
    {
        // Ready only when the attacker slot is on the field, a unit stands there and that unit
        // accepts skillIndex.
        bool attackerOnField = GetCurrentBattleField().IsPosWithinMe(attackerPos);
        if (GetSelectedAttacker() != null)
        {
            bool skillValid = GetSelectedAttacker().IsSkillIndexValid(skillIndex);
            return attackerOnField & skillValid;
        }
        return false;
    }
    public void SwapUnits(int pos1, int pos2)
    {
        BattleField bf = GetCurrentBattleField();
        // A position outside the field is ignored without a message.
        if (!bf.IsPosWithinMe(pos1) || !bf.IsPosWithinMe(pos2))
        {
            return;
        }

        bf.SwapUnits(pos1, pos2);
        // The BattleField is rebuilt on each call, so the swap lasts only because its reordered
        // parties replace the stored lists here; the queued UpdateUnits lets the view move the
        // units.
        playerParty = bf.GetDonePlayerParty();
        enemyParty = bf.GetDoneEnemyParty();
        AddLog(new Message.UpdateUnits());
    }

    public void PushUnit(int unitIndex, int pushDistance)
    {
        // Moves the unit one slot per step, in the direction of pushDistance's sign, by swapping
        // it with its neighbour. It stops at the field's edge or where the neighbour is on the
        // other side. For unitIndex 4 and pushDistance -2 it swaps 4 with 3, then 3 with 2 if both
        // units are on the same side; a pushDistance of 0 does nothing.
        int moveDirection = System.Math.Sign(pushDistance);
        int guardCounter = 0;

        for (int i = 0; i != pushDistance; i += moveDirection)
        {
            guardCounter++;
            int curPos = unitIndex + i;
            int nextPos = unitIndex + i + moveDirection;
            if (!GetCurrentBattleField().IsPosWithinMe(curPos) || !GetCurrentBattleField().IsPosWithinMe(nextPos) || GetUnit(curPos).IsPlayerUnit() != GetUnit(nextPos).IsPlayerUnit())
            {
                break;
            }
            SwapUnits(unitIndex + i, unitIndex + i + moveDirection);
            // Extra stop once the loop has run 26 steps.
            if (guardCounter > 25)
            {
                Debug.LogError("something went horrible wrong");
                break;
            }
        }
    }

    public bool CanAttack(int target)
    {
        Skill selectedSkill = GetSelectedSkill();
        // The target must be on the field, a skill must be selected, and the skill must allow both
        // the attacker's position and the target's.
        return GetCurrentBattleField().IsPosWithinMe(target) && selectedSkill != null && selectedSkill.IsValidFromPos(attackerPos) && selectedSkill.IsValidForPos(target);
    }

    /// <summary>
    /// Advances to the next attacker and applies its damage over time. If that kills it, the method
    /// recurses so the turn moves on, and the DoT logs of every unit reached are returned.
    /// </summary>
    public List<Message.IMessage> EndTurn()
    {
        List<Message.IMessage> additionalLogs = new();
        // A living attacker passes the turn by advancing the index, which wraps to 0 past the end.
        if (!GetSelectedAttacker().IsDead())
        {
            attackerTurnOrderIndex++;
        }
        else
        {
            TurnOrder.RemoveAt(attackerTurnOrderIndex);
        }
        if (attackerTurnOrderIndex >= TurnOrder.Count)
        {
            GetCurrentBattleField().GetTurnOrder();
            attackerTurnOrderIndex = 0;
        }
        Debug.LogWarning("now the unit at position: " + GetSelectedAttackerPosition() + " is attacking");

        //make dot go
        IUnit up = GetSelectedAttacker();
        // Damage over time applies at the start of the new attacker's turn and is logged with that
        // unit's position.
        if (up != null && up.GetNumDots() > 0)
        {
            float dotDamage = up.ApplyDots();
            additionalLogs.Add(new Message.DotApplied(GetSelectedAttackerPosition(), dotDamage));
            if (up.IsDead())
            {
                additionalLogs.AddRange(EndTurn());
                return additionalLogs;
            }
        }
        return additionalLogs;
    }

    public void AddLogs(List<Message.IMessage> messages)
    {
        Log.AddRange(messages);
    }

    public void AddLog(Message.IMessage message)
    {
        Log.Add(message);
    }

    internal int GetIndexOfUnit(IUnit unit)
    {
        // Delegates to BattleField's lookup among alive units, where the meaning of the index is
        // defined.
        return GetCurrentBattleField().GetIndexOfAliveUnit(unit);
    }
}
