using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable party with three fixed slots. Any slot may be null, and every method here skips
/// empty slots.
/// </summary>
[Serializable]
public class PlayerPartyInstance
{
  public string name;
  [Header("Enemys(may be left empty)")]
  public PlayerUnit playerBack;
  public PlayerUnit playerMid;
  public PlayerUnit playerFront;

  public PlayerPartyInstance(PlayerParty scriptableObject, bool reset = true)
  {
    // The cast makes this Unity's overloaded null check, so a destroyed asset also counts as
    // missing. A missing asset returns early and leaves the name and all slots null.
    if (!((UnityEngine.Object) scriptableObject != (UnityEngine.Object) null))
      return;
    this.name = ((UnityEngine.Object) scriptableObject).name;
    this.playerBack = scriptableObject.GetPlayerBack();
    this.playerMid = scriptableObject.GetPlayerMid();
    this.playerFront = scriptableObject.GetPlayerFront();
    // With reset false, units keep whatever HP they already carry.
    if (!reset)
      return;
    this.playerBack?.ResetUnit();
    this.playerMid?.ResetUnit();
    this.playerFront?.ResetUnit();
  }

  /// <summary>
  /// Returns copies in back, mid, front order and skips empty slots. Indices therefore match slots
  /// only when the party is full, and changes to the copies never reach the party.
  /// </summary>
  public List<PlayerUnit> GetAllPlayersInOrder()
  {
    List<PlayerUnit> playerUnitList = new List<PlayerUnit>();
    if ((UnityEngine.Object) null != (UnityEngine.Object) this.playerBack)
      playerUnitList.Add(this.playerBack?.GetCopy() as PlayerUnit);
    if ((UnityEngine.Object) null != (UnityEngine.Object) this.playerMid)
      playerUnitList.Add(this.playerMid?.GetCopy() as PlayerUnit);
    if ((UnityEngine.Object) null != (UnityEngine.Object) this.playerFront)
      playerUnitList.Add(this.playerFront?.GetCopy() as PlayerUnit);
    return playerUnitList;
  }

  /// <summary>
  /// Fills back, mid, front from indices 0, 1, 2. Any units past the third are logged and dropped,
  /// and the units are stored as given, not copied.
  /// </summary>
  public static PlayerPartyInstance GetNewFromPlayerList(List<PlayerUnit> units)
  {
    PlayerPartyInstance fromPlayerList = new PlayerPartyInstance((PlayerParty) null);
    if (units.Count > 3 || units.Count < 0)
      Debug.LogError((object) ("Tryed to create a player aprty with " + (object) units.Count + " numer of units"));
    if (units.Count > 0)
      fromPlayerList.playerBack = units[0];
    if (units.Count > 1)
      fromPlayerList.playerMid = units[1];
    if (units.Count > 2)
      fromPlayerList.playerFront = units[2];
    return fromPlayerList;
  }

  /// <summary>
  /// Writes one line per occupied slot. For example, an HP fraction of 0.5 prints as "50 % Health".
  /// </summary>
  public string ToSimpleString(bool withDebug = false)
  {
    string str1 = this.name + "\n";
    if ((UnityEngine.Object) this.playerBack != (UnityEngine.Object) null)
    {
      string str2 = str1 + this.playerBack.Getname() + " with " + (object) (this.playerBack.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        str2 = str2 + " of base hp = " + (object) this.playerBack.GetBaseHP() + " of abso hp = " + (object) this.playerBack.GetAbsHP() + " and current " + (object) this.playerBack.GetHp();
      str1 = str2 + "|\n";
    }
    if ((UnityEngine.Object) this.playerMid != (UnityEngine.Object) null)
    {
      string str2 = str1 + this.playerMid.Getname() + " with " + (object) (this.playerMid.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        str2 = str2 + " of base hp = " + (object) this.playerMid.GetBaseHP() + " of abso hp = " + (object) this.playerMid.GetAbsHP() + " and current " + (object) this.playerMid.GetHp();
      str1 = str2 + "|\n";
    }
    if ((UnityEngine.Object) this.playerFront != (UnityEngine.Object) null)
    {
      string str2 = str1 + this.playerFront.Getname() + " with " + (object) (this.playerFront.GetHPPercent() * 100f) + " % Health | ";
      if (withDebug)
        str2 = str2 + " of base hp = " + (object) this.playerFront.GetBaseHP() + " of abso hp = " + (object) this.playerFront.GetAbsHP() + " and current " + (object) this.playerFront.GetHp();
      str1 = str2 + "|\n";
    }
    // When no occupied slot is alive, this replaces the text built so far. An all-empty party also
    // lands here and takes the count-zero message.
    if (((UnityEngine.Object) this.playerBack == (UnityEngine.Object) null || this.playerBack.IsDead()) && ((UnityEngine.Object) this.playerMid == (UnityEngine.Object) null || this.playerMid.IsDead()) && ((UnityEngine.Object) this.playerFront == (UnityEngine.Object) null || this.playerFront.IsDead()))
    {
      str1 = "the whole party of ";
      int num = 0;
      if ((UnityEngine.Object) this.playerBack != (UnityEngine.Object) null)
      {
        ++num;
        str1 = str1 + this.playerBack.Getname() + " ";
      }
      if ((UnityEngine.Object) this.playerMid != (UnityEngine.Object) null)
      {
        ++num;
        str1 = str1 + this.playerMid.Getname() + " ";
      }
      if ((UnityEngine.Object) this.playerFront != (UnityEngine.Object) null)
      {
        ++num;
        str1 = str1 + this.playerFront.Getname() + " ";
      }
      if (num == 0)
        str1 += " None. All old waters Here";
      else if (num == 1)
        str1 += " is dead";
      else
        str1 += " are dead";
    }
    return str1;
  }
}
