/*
 * Holds up to three player units in back, mid and front slots of an asset, hands out copies of
 * them in that order, and builds a party from a list. ToSimpleString gives one status line per
 * unit and replaces the whole text with a party-wipe message when no slot holds a living unit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "somePlayerParty", menuName = "Units/PlayerParty", order = 6)]
public class PlayerParty : ScriptableObject
{
    [SerializeField]
    private PlayerUnit playerBack;
    [SerializeField]
    private PlayerUnit playerMid;
    [SerializeField]
    private PlayerUnit playerFront;

    /// <summary>
    /// Order is back, mid, front, with empty slots skipped; the as cast yields null if GetCopy
    /// returns some other IUnit type.
    /// </summary>
    public List<PlayerUnit> GetAllPlayersInOrder()
    {
        List<PlayerUnit> list = new List<PlayerUnit>();
        if (null != playerBack)
        {
            list.Add(playerBack.GetCopy() as PlayerUnit);
        }
        if (null != playerMid)
        {
            list.Add(playerMid.GetCopy() as PlayerUnit);
        }
        if (null != playerFront)
        {
            list.Add(playerFront.GetCopy() as PlayerUnit);
        }
        return list;
    }

    internal PlayerUnit GetPlayerFront()
    {
        // The null-conditional returns null for an empty slot instead of throwing.
        return playerFront?.GetCopy() as PlayerUnit;
    }

    internal PlayerUnit GetPlayerMid()
    {
        return playerMid?.GetCopy() as PlayerUnit;
    }

    internal PlayerUnit GetPlayerBack()
    {
        return playerBack?.GetCopy() as PlayerUnit;
    }

    /// <summary>
    /// List index 0 goes to back, 1 to mid and 2 to front; the units are stored as given, not
    /// copied.
    /// </summary>
    public static PlayerParty GetNewFromPlayerList(List<PlayerUnit> units)
    {
        PlayerParty ret = CreateInstance<PlayerParty>();
        // More than three units only logs an error: the first three are still placed and the rest
        // ignored.
        if (units.Count > 3 || units.Count < 0)
        {
            Debug.LogError("Tryed to create a player party with "+units.Count+" numer of units");
        }
        if (units.Count > 0)
        {
            ret.playerBack = units[0];
        }
        if (units.Count > 1)
        {
            ret.playerMid = units[1];
        }
        if (units.Count > 2)
        {
            ret.playerFront = units[2];
        }
        return ret;
    }

    public string ToSimpleString(bool withDebug=false)
    {
        // Starts with the asset's name, then one line per filled slot.
        string ret = this.name + "\n";
        if (playerBack != null)
        {
            // Percent is current over max HP times 100, so 30 of 40 HP shows 75.
            ret += playerBack.Getname() + " with " + (playerBack.GetHPPercent()*100) + " % Health | ";
            if (withDebug)
            {
                ret += " of base hp = "+playerBack.GetBaseHP()+ " of abso hp = " + playerBack.GetAbsHP() + " and current " + playerBack.GetHp()+"";
            }
            ret += "|\n";
        }
        if (playerMid != null)
        {
            ret += playerMid.Getname() + " with " + (playerMid.GetHPPercent() * 100) + " % Health | ";
            if (withDebug)
            {
                ret += " of base hp = " + playerMid.GetBaseHP() + " of abso hp = " + playerMid.GetAbsHP() + " and current " + playerMid.GetHp() + "";
            }
            ret += "|\n";
        }
        if (playerFront != null)
        {
            ret += playerFront.Getname() + " with " + (playerFront.GetHPPercent() * 100) + " % Health | ";
            if (withDebug)
            {
                ret += " of base hp = " + playerFront.GetBaseHP() + " of abso hp = " + playerFront.GetAbsHP() + " and current " + playerFront.GetHp() + "";
            }
            ret += "|\n";
        }

        // This branch runs when every slot is empty or dead, and the assignment below discards all
        // the lines built above.
        if(playerBack == null || playerBack.IsDead())
        {
            if (playerMid == null || playerMid.IsDead())
            {
                if (playerFront == null || playerFront.IsDead())
                {
                    ret = "the whole party of ";
                    // Counts filled slots, all of them dead by now, to pick the wording: one gives
                    // " is dead", two or three give " are dead", and none gives the None message.
                    int numdead = 0;
                    if (playerBack != null)
                    {
                        numdead++;
                        ret+=playerBack.Getname()+" ";
                    }
                    if (playerMid != null)
                    {
                        numdead++;
                        ret += playerMid.Getname() + " ";
                    }
                    if (playerFront != null)
                    {
                        numdead++;
                        ret += playerFront.Getname() + " ";
                    }
                    if(numdead == 0)
                    {
                        ret += " None. All old waters Here";
                    } else  if(numdead == 1)
                    {
                        ret += " is dead";
                    }
                    else
                    {
                        ret += " are dead";
                    }

                }
            }
        }
        return ret;
    }
}
