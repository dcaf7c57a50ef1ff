/*
 * Groups up to three player units into back, mid and front slots, filled from a PlayerParty asset
 * or from a plain list. Being Serializable, the slots show up and save as inspector fields.
 * GetAllPlayersInOrder hands out fresh copies of the occupied slots, while ToSimpleString reads
 * the live slot units to build a status text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerPartyInstance
{
  public string name;
  [Header("Enemys(may be left empty)")]
  public PlayerUnit playerBack;
  public PlayerUnit playerMid;
  public PlayerUnit playerFront;

  /// <summary>
  /// With reset true, each occupied slot has its HP refilled to its item-adjusted maximum through
  /// ResetUnit; reset false keeps whatever HP the units already carry.
  /// </summary>
  public PlayerPartyInstance(PlayerParty scriptableObject, bool reset = true)
  {
    // Unity's overloaded null check also counts a destroyed asset as missing. A missing asset
    // returns early and leaves the name and all slots null.
    if (scriptableObject == null)
      return;
    this.name = scriptableObject.name;
    this.playerBack = scriptableObject.GetPlayerBack();
    this.playerMid = scriptableObject.GetPlayerMid();
    this.playerFront = scriptableObject.GetPlayerFront();
    if (!reset)
      return;
    this.playerBack?.ResetUnit();
    this.playerMid?.ResetUnit();
    this.playerFront?.ResetUnit();
  }

  /// <summary>
  /// Occupied slots are copied in back, mid, front order and empty ones are skipped, so a list
  /// index only matches a slot position when no earlier slot is empty: with only mid and front
  /// filled, index 0 is mid.
  /// </summary>
  public List<PlayerUnit> GetAllPlayersInOrder()
  {
    List<PlayerUnit> players = new List<PlayerUnit>();
    if (null != this.playerBack)
      players.Add(this.playerBack?.GetCopy() as PlayerUnit);
    if (null != this.playerMid)
      players.Add(this.playerMid?.GetCopy() as PlayerUnit);
    if (null != this.playerFront)
      players.Add(this.playerFront?.GetCopy() as PlayerUnit);
    return players;
  }

  /// <summary>
  /// Passing null to the constructor returns an empty party with no name. List entries are stored
  /// directly, not copied. Entry 0 goes to back, 1 to mid and 2 to front; a fourth or later entry
  /// is logged as an error and then ignored.
  /// </summary>
  public static PlayerPartyInstance GetNewFromPlayerList(List<PlayerUnit> units)
  {
    PlayerPartyInstance party = new PlayerPartyInstance(null);
    if (units.Count > 3 || units.Count < 0)
      Debug.LogError("Tryed to create a player aprty with " + units.Count + " numer of units");
    if (units.Count > 0)
      party.playerBack = units[0];
    if (units.Count > 1)
      party.playerMid = units[1];
    if (units.Count > 2)
      party.playerFront = units[2];
    return party;
  }

  /// <summary>
  /// Each occupied slot adds one line with HP as a percentage of the item-adjusted maximum: 30
  /// current HP against a maximum of 120 gives 0.25 × 100 = 25.
  /// </summary>
  public string ToSimpleString(bool withDebug = false)
  {
    string text = this.name + "\n";
    if (this.playerBack != null)
    {
      text += this.playerBack.Getname() + " with " + (this.playerBack.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        text += " of base hp = " + this.playerBack.GetBaseHP() + " of abso hp = " + this.playerBack.GetAbsHP() + " and current " + this.playerBack.GetHp();
      text += "|\n";
    }
    if (this.playerMid != null)
    {
      text += this.playerMid.Getname() + " with " + (this.playerMid.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        text += " of base hp = " + this.playerMid.GetBaseHP() + " of abso hp = " + this.playerMid.GetAbsHP() + " and current " + this.playerMid.GetHp();
      text += "|\n";
    }
    if (this.playerFront != null)
    {
      text += this.playerFront.Getname() + " with " + (this.playerFront.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        text += " of base hp = " + this.playerFront.GetBaseHP() + " of abso hp = " + this.playerFront.GetAbsHP() + " and current " + this.playerFront.GetHp();
      text += "|\n";
    }
    // Counts as wiped when every slot is empty or dead. In that case the text built above,
    // including the party name, is thrown away and replaced by a list of the unit names.
    if ((this.playerBack == null || this.playerBack.IsDead()) && (this.playerMid == null || this.playerMid.IsDead()) && (this.playerFront == null || this.playerFront.IsDead()))
    {
      text = "the whole party of ";
      int count = 0;
      if (this.playerBack != null)
      {
        ++count;
        text = text + this.playerBack.Getname() + " ";
      }
      if (this.playerMid != null)
      {
        ++count;
        text = text + this.playerMid.Getname() + " ";
      }
      if (this.playerFront != null)
      {
        ++count;
        text = text + this.playerFront.Getname() + " ";
      }
      // No names means an empty party, which gets its own fixed phrase; otherwise the verb agrees
      // with the number of names listed.
      if (count == 0)
        text += " None. All old waters Here";
      else if (count == 1)
        text += " is dead";
      else
        text += " are dead";
    }
    return text;
  }
}
