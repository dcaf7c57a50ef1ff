using System.Collections.Generic;
using UnityEngine;

public class BattleField
{
    // Order positive, starts at x ends at y, lowest to highest index
    List<IUnit> playerParty;
    List<IUnit> enemyParty;

    /// <summary>
    /// takes both sides of the party. The Lists do not correspond to the index on the battlefield! 
    /// that is a pure list and does not account for death aka: null spaces in between the party.
    /// To get correct information of a unit use Getter methods of the BattleField Class
    /// </summary>
    /// <param name="playerParty"></param>
    /// <param name="enemyParty"></param>
    public BattleField(List<PlayerUnit> playerParty, List<EnemyUnit> enemyParty)
    {
        this.playerParty = new List<IUnit>(playerParty);
        this.enemyParty = new List<IUnit>(enemyParty);
    }

    /// <summary>
    /// Expects a Index between 0-6 with player pos being 0-2 and enemy Positions being 3-6
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public IUnit GetUnitAtPos(int pos)
    {
        // Player positions fill from the back: with two alive players they sit at 1 and 2, so pos
        // 1 maps to the first alive unit in list order.
        if (pos >= 3 - GetNumAlivePlayerUnits() && pos < 3)
        {
            int indexAct = 0;
            for (int i = 0; i < playerParty.Count; i++)
            {
                if (playerParty[i].IsDead())
                {
                    continue;
                }
                // indexAct counts alive units from 0, so it is shifted by the empty back slots.
                if (indexAct + 3 - GetNumAlivePlayerUnits() == pos)
                {
                    return playerParty[i];
                }
                indexAct++;
            }
        }

        // Enemy positions start at 3 with no gap: the first alive enemy is 3, the second 4, and so
        // on up to 3 plus the alive count minus one.
        if (pos >= 3 && pos < GetNumAliveEnemyUnits() + 3)
        {
            int indexAct = 0;
            int indexSelected = pos - 3;
            for (int i = 0; i < enemyParty.Count; i++)
            {
                if (enemyParty[i].IsDead())
                {
                    continue;
                }
                if (indexAct == indexSelected)
                {
                    return enemyParty[i];
                }
                indexAct++;
            }
        }

        return null;
    }
    /// <summary>
    /// Swaps two Units on the Battlefield by outside visible indecies (Use GetIndexOfAliveUnit for theyr respective positions). 
    /// if outsideIndex 1 or 2 dont correspond to a valid unit,the function might produce unexpected behavior.
    /// </summary>
    /// <param name="outsideIndex1">The First Unit to be swaped</param>
    /// <param name="outsideIndex2">The Second Unit to be swaped</param>
    public void SwapUnits(int outsideIndex1, int outsideIndex2)
    {
        bool sameSide = true;
        Debug.Log("keep the line below only if units are supposed to stay on theyr respective sides");
        // Both positions are looked up before the range check below; an empty one gives null,
        // which the range check then refuses.
        sameSide = (GetUnitAtPos(outsideIndex1)?.IsPlayerUnit() == GetUnitAtPos(outsideIndex2)?.IsPlayerUnit());

        // verify both indecies have a counterpart in the battlefield class and that they are on the same side, maybe verify the indecies even exist.
        if (IsPosWithinMe(outsideIndex1) && IsPosWithinMe(outsideIndex2) && sameSide)
        {
            // temporary insert Point of the second unit in the inside array
            // cn dropt the second insert but prints or verifications raise errors since -1 is not a valid referece
            int internalIndex1 = -1;
            int internalIndex2 = -1;

            // the index that moves on outer progressbar
            // should be equal to the insdie progressbar at the end
            int internalPointer = 0;

            // the number of non dead units checked in the array (the outside pointer)
            int externalPointer = 0;

            //slide over entire player party
            if (outsideIndex1 < 3)
            {
                // Player positions are shifted by the empty back slots, as in GetUnitAtPos.
                int offset = 3 - GetNumAlivePlayerUnits();
                foreach (IUnit unit in playerParty)
                {
                    if (unit.IsDead())
                    {
                        // Dead units advance only the internal pointer, which keeps it aligned
                        // with the list index while the external pointer stays on the alive count.
                        internalPointer++;
                        continue;
                    }

                    if (outsideIndex1 == externalPointer + offset)
                    {
                        internalIndex1 = internalPointer;
                    }
                    if (outsideIndex2 == externalPointer + offset)
                    {
                        internalIndex2 = internalPointer;
                    }

                    externalPointer++;
                    internalPointer++;
                }


            }
            else
            {
                // The first enemy is at 3, as GetUnitAtPos and GetIndexOfAliveUnit place it.
                int offset = 3;

                //slide over entire enemy party
                foreach (IUnit unit in enemyParty)
                {
                    //keep this explicit incase we want to have empty things in the battlefield in the future for "Double Strike" effects
                    if (unit.IsDead())
                    {
                        internalPointer++;
                        continue;
                    }

                    if (outsideIndex2 == externalPointer + offset)
                    {
                        internalIndex2 = internalPointer;
                    }

                    if (outsideIndex1 == externalPointer + offset)
                    {
                        internalIndex1 = internalPointer;
                    }

                    externalPointer++;
                    internalPointer++;
                }
            }



            // Either index still at -1 means no alive unit matched the requested position, so the
            // swap is abandoned and the lists stay unchanged.
            if (internalIndex1 == -1 || internalIndex2 == -1)
            {
                Debug.LogError("Swaping Failed! Show this entire print to your local engie! p1: "
                + internalIndex1 + " p2: " + internalIndex2
                 + "\n ppl: " + playerParty.Count + " epl: " + enemyParty.Count
                + "\n last internalPointer: " + (internalPointer) + " last external pointer: " + (externalPointer)
                + "\n requestet pos 1: " + outsideIndex1 + " requested pos 2: " + outsideIndex2);
                return;
            }

            // The side is picked from the second index only; the same-side check above makes both
            // indices share a side.
            if (outsideIndex2 < 3)
            {
                IUnit hold = playerParty[internalIndex1];
                playerParty[internalIndex1] = playerParty[internalIndex2];
                playerParty[internalIndex2] = hold;
            }
            else
            {
                IUnit hold = enemyParty[internalIndex1];
                enemyParty[internalIndex1] = enemyParty[internalIndex2];
                enemyParty[internalIndex2] = hold;
            }


            return;
        }
    }


    /// <summary>
    /// returns a copy of the Data in the List
    /// </summary>
    /// <returns>a copy, changed in this will not affect the current listed</returns>
    public List<IUnit> GetAllAlivePlayerUnits()
    {
        List<IUnit> units = new List<IUnit>();
        foreach (IUnit unit in playerParty)
        {
            if (unit.IsDead())
            {
                continue;
            }
            else
            {
                units.Add(unit);
            }
        }

        return units;
    }
    /// <summary>
    /// returns a copy of the Data in the List
    /// </summary>
    /// <returns>a copy, changed in this will not affect the current listed</returns>
    public List<IUnit> GetAllAliveEnemyUnits()
    {
        List<IUnit> units = new List<IUnit>();
        foreach (IUnit unit in enemyParty)
        {
            if (unit.IsDead())
            {
                continue;
            }
            else
            {
                units.Add(unit);
            }
        }

        return units;
    }

    /// <summary>
    /// Creates and Returns a List. do not use to manipulate. use for makign temporary lists. IMPORTANT: do not delete
    /// </summary>
    /// <returns>summary of above</returns>
    public List<IUnit> GetAllAliveUnits()
    {
        List<IUnit> allUnits = new List<IUnit>();
        allUnits.AddRange(GetAllAlivePlayerUnits());
        allUnits.AddRange(GetAllAliveEnemyUnits());
        return allUnits;
    }

    /// <summary>
    /// Returns a list where the positions return theyr respective index
    /// </summary>
    /// <returns></returns>
    public List<int> GetTurnOrder()
    {

        // is a Dictionary too OP? yes but its 5am and i dont feel super defensive while coding right now
        // Declare Return list
        List<int> toReturn = new List<int>();

        // Declare List of all units
        List<IUnit> allUnits = new List<IUnit>();

        // insert all units
        allUnits.AddRange(GetAllAliveUnits());

        // Declare Dictionary for assigning Indecies to Iunits to not Destory our lists early
        Dictionary<int, IUnit> speedordered;

        // Start Sorting by speed
        foreach (IUnit unit in allUnits)
        {
            // Positions are unique per alive unit, so they serve as dictionary keys to look up
            // each unit's speed during the sort.
            toReturn.Add(GetIndexOfAliveUnit(unit));
        }
        speedordered = new Dictionary<int, IUnit>();
        foreach (IUnit unit in allUnits)
        {
            speedordered.Add(GetIndexOfAliveUnit(unit), unit);
        }



        bool swapped;
        // Bubble sort with a strict less-than, so units of equal speed keep the order they were
        // added in: players first, then enemies.
        do
        {
            swapped = false;
            for (int i = 0; i < toReturn.Count - 1; i++)
            {
                //compare speed via dict
                if (speedordered[toReturn[i]].GetAbsSpeedModifier() < speedordered[toReturn[i + 1]].GetAbsSpeedModifier())
                {
                    //swap
                    int hold = toReturn[i];
                    toReturn[i] = toReturn[i + 1];
                    toReturn[i + 1] = hold;
                    swapped = true;
                }
            }
        } while (swapped);

        return toReturn;
    }
    public int GetNumAliveUnits()
    {
        return GetNumAlivePlayerUnits() + GetNumAliveEnemyUnits();
    }

    public int GetNumAlivePlayerUnits()
    {
        int count = 0;
        foreach (IUnit unit in playerParty)
        {
            if (unit.IsDead())
            {
                continue;
            }
            else
            {
                count++;
            }
        }

        return count;
    }

    public int GetNumAliveEnemyUnits()
    {
        int count = 0;
        foreach (IUnit unit in enemyParty)
        {
            if (unit.IsDead())
            {
                continue;
            }
            else
            {
                count++;
            }
        }

        return count;
    }

    public bool IsPosWithinMe(int pos)
    {
        if (pos >= 0 && pos < 3 && pos >= 3 - GetNumAlivePlayerUnits())
        {
            return true;
        }

        if (pos >= 3 && pos < GetNumAliveEnemyUnits() + 3)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The as casts give null for any entry that is not of the requested unit type; dead units are
    /// kept, so the list matches the party list length.
    /// </summary>
    internal List<PlayerUnit> GetDonePlayerParty()
    {
        List<PlayerUnit> toReturn = new List<PlayerUnit>();

        foreach (IUnit unit in playerParty)
        {
            toReturn.Add(unit as PlayerUnit);
        }

        return toReturn;
    }

    internal List<EnemyUnit> GetDoneEnemyParty()
    {
        List<EnemyUnit> toReturn = new List<EnemyUnit>();

        foreach (IUnit unit in enemyParty)
        {
            toReturn.Add(unit as EnemyUnit);
        }

        return toReturn;
    }

    /// <summary>
    /// returns the index a unit has onever, this is always the postition *unless a unit died
    /// </summary>
    /// <returns></returns>
    internal int GetIndexOfAliveUnit(IUnit unit)
    {

        int toReturn = -1;
        if (unit == null)
        {
            return -1;
        }
        int alivePlayers = GetNumAlivePlayerUnits();
        if (unit.IsPlayerUnit() && playerParty.Contains(unit))
        {

            toReturn = 0;
            foreach (IUnit checkfor in GetAllAlivePlayerUnits())
            {
                if (checkfor == unit)
                {
                    break;
                }
                toReturn++;
            }
            // Shift for the empty back slots: with two alive players the first one is at position
            // 1.
            toReturn += 3 - alivePlayers;
        }
        if (!unit.IsPlayerUnit() && enemyParty.Contains(unit))
        {
            // Adding and subtracting alivePlayers cancels out, so enemy numbering always starts at
            // 3.
            toReturn = 3 + (alivePlayers - alivePlayers);
            foreach (IUnit checkfor in GetAllAliveEnemyUnits())
            {
                if (checkfor == unit)
                {
                    break;
                }
                toReturn++;
            }
        }
        return toReturn;
    }
}
