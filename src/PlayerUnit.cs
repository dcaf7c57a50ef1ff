/*
 * Defines a player unit as a ScriptableObject asset that holds base combat stats, pose prefabs and
 * two items. Each Abs stat is the base value plus the modifier each item contributes to it. The
 * four skills come from the two items, two skills per item. Current HP and the active
 * damage-over-time list are stored per instance. GetCopy makes a separate instance carrying the
 * same stats, so a caller can change HP without touching the source asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "somePlayerUnit", menuName = "Units/Player", order = 3)]
public class PlayerUnit : ScriptableObject, IUnit
{
  [SerializeField]
  private GameObject apearance;
  [SerializeField]
  private GameObject idlePose;
  [SerializeField]
  private GameObject attackPose;
  [SerializeField]
  private GameObject defensePose;
  [SerializeField]
  private GameObject deathPose;
  [SerializeField]
  private Sprite portrait;
  [SerializeField]
  private string p_name;
  [SerializeField]
  private double p_maxHp;
  [SerializeField]
  private double p_baseDamage;
  [SerializeField]
  private double p_initiative;
  [SerializeField]
  private double p_accuracy;
  [SerializeField]
  private double p_dodgeModifier;
  [SerializeField]
  private double p_baseDefenceModifier;
  [SerializeField]
  private Item p_item1Prefab;
  [SerializeField]
  private Item p_item2Prefab;
  /// <summary>
  /// Starts at -1 and stays there until ResetUnit runs, so IsDead reports true for a unit that has
  /// never been reset.
  /// </summary>
  [HideInInspector]
  [SerializeField]
  private double p_hp = -1.0;
  /// <summary>
  /// Active damage-over-time effects, ticked and pruned by ApplyDots.
  /// </summary>
  [SerializeField]
  private List<DoT> currentDots = new List<DoT>();

  /// <summary>
  /// Builds the new object through ScriptableObject.CreateInstance, because Unity expects
  /// ScriptableObjects to be created that way and not with new. Fields not set here, including the
  /// DoT list, keep their initial values, so the copy starts with an empty DoT list.
  /// </summary>
  private PlayerUnit Constructor(
    string name,
    GameObject idlePose,
    GameObject attackPose,
    GameObject defensePose,
    GameObject deathPose,
    Sprite portrait,
    string p_name,
    double p_hp,
    double p_maxHp,
    double p_baseDamage,
    double p_initiative,
    double p_accuracy,
    double p_dodgeModifier,
    double p_baseDefenceModifier,
    Item p_item1Prefab,
    Item p_item2Prefab)
  {
    PlayerUnit instance = ScriptableObject.CreateInstance<PlayerUnit>();
    instance.idlePose = idlePose;
    instance.attackPose = attackPose;
    instance.defensePose = defensePose;
    instance.deathPose = deathPose;
    instance.portrait = portrait;
    instance.p_name = p_name;
    instance.p_hp = p_hp;
    instance.p_maxHp = p_maxHp;
    instance.p_baseDamage = p_baseDamage;
    instance.p_initiative = p_initiative;
    instance.p_accuracy = p_accuracy;
    instance.p_dodgeModifier = p_dodgeModifier;
    instance.p_baseDefenceModifier = p_baseDefenceModifier;
    instance.p_item1Prefab = p_item1Prefab;
    instance.p_item2Prefab = p_item2Prefab;
    return instance;
  }

  public double GetBaseDamage() => this.p_baseDamage;

  public double GetHp() => this.p_hp;

  public double GetInitiative() => this.p_initiative;

  public double GetMaxHp() => this.p_maxHp;

  /// <summary>
  /// Refills HP to the item-adjusted maximum, not to p_maxHp alone.
  /// </summary>
  public void ResetUnit() => this.p_hp = this.GetAbsHP();

  public string Getname() => this.p_name;

  /// <summary>
  /// Indices 0 and 1 map to the first item's two skills and 2 and 3 to the second item's, so index
  /// 3 returns the second item's second skill. A value outside 0–3, such as -1 or 4, returns null.
  /// </summary>
  public Skill GetSkillAtIndex(int index)
  {
    if (index < 0 || index >= this.GetNumSkills())
      return null;
    switch (index)
    {
      case 0:
        return this.p_item1Prefab.Getskill1();
      case 1:
        return this.p_item1Prefab.Getskill2();
      case 2:
        return this.p_item2Prefab.Getskill1();
      case 3:
        return this.p_item2Prefab.Getskill2();
      default:
        return null;
    }
  }

  public bool IsSkillIndexValid(int index) => index >= 0 && index < this.GetNumSkills();

  public List<Item> GetAllItems()
  {
    return new List<Item>()
    {
      this.p_item1Prefab,
      this.p_item2Prefab
    };
  }

  /// <summary>
  /// A fixed count of two items with two skills each, which bounds IsSkillIndexValid and
  /// GetSkillAtIndex.
  /// </summary>
  public int GetNumSkills() => 4;

  public double GetTotalDamage()
  {
    Debug.LogWarning("currently total damage doesnt look at the equipment");
    return this.GetBaseDamage();
  }

  public void AddDoT(DoT dot) => this.currentDots.Add(dot);

  public float GetBaseHP() => (float) this.p_maxHp;

  public float GetBaseSpeedModifier() => (float) this.p_initiative;

  public float GetBaseDamageModifier() => (float) this.p_baseDamage;

  public float GetBaseAccuracyModifier() => (float) this.p_accuracy;

  public float GetBaseDodgeModifier() => (float) this.p_dodgeModifier;

  public float GetBaseProtModifier() => (float) this.p_baseDefenceModifier;

  /// <summary>
  /// A maximum HP of 100 with items adding 20 and 5 gives 125. This value is the ceiling that
  /// ResetUnit restores and the divisor used by GetHPPercent.
  /// </summary>
  public float GetAbsHP()
  {
    float absHp = this.GetBaseHP();
    foreach (Item item in this.GetAllItems())
      absHp += item.GetHPModifier();
    return absHp;
  }

  public float GetAbsSpeedModifier()
  {
    float speedModifier = this.GetBaseSpeedModifier();
    foreach (Item item in this.GetAllItems())
      speedModifier += item.GetSpeedModifier();
    return speedModifier;
  }

  public float GetAbsDamageModifier()
  {
    float damageModifier = this.GetBaseDamageModifier();
    foreach (Item item in this.GetAllItems())
      damageModifier += item.GetDamageModifier();
    return damageModifier;
  }

  public float GetAbsAccuracyModifier()
  {
    float accuracyModifier = this.GetBaseAccuracyModifier();
    foreach (Item item in this.GetAllItems())
      accuracyModifier += item.GetAccuracyModifier();
    return accuracyModifier;
  }

  public float GetAbsDodgeModifier()
  {
    float absDodgeModifier = this.GetBaseDodgeModifier();
    foreach (Item item in this.GetAllItems())
      absDodgeModifier += item.GetDodgeModifier();
    return absDodgeModifier;
  }

  public float GetAbsProtModifier()
  {
    float absProtModifier = this.GetBaseProtModifier();
    foreach (Item item in this.GetAllItems())
      absProtModifier += item.GetProtModifier();
    return absProtModifier;
  }

  /// <summary>
  /// Each effect with time left deals its damage through TakeDamage and loses one turn, and the
  /// damage dealt is summed into the returned total.
  /// </summary>
  public float ApplyDots()
  {
    float totalDamage = 0.0f;
    int index = 0;
    // The index moves forward only when the current effect is kept, because RemoveAt shifts the
    // next effect into the same index.
    while (index < this.currentDots.Count)
    {
      DoT currentDot = this.currentDots[index];
      if (currentDot.duration > 0)
      {
        Debug.LogError("applied " + currentDot.damage + " dot to class");
        this.TakeDamage(currentDot.damage);
        totalDamage += currentDot.damage;
        --currentDot.duration;
      }
      // An effect entering with duration 1 deals damage, drops to 0 and is removed in the same
      // pass. One that enters at 0 or below deals nothing and is removed.
      if (currentDot.duration <= 0)
        this.currentDots.RemoveAt(index);
      else
        ++index;
    }
    return totalDamage;
  }

  /// <summary>
  /// Subtracts straight from current HP, so a negative amount raises it.
  /// </summary>
  public void TakeDamage(float damage) => this.p_hp -= damage;

  public bool IsDead() => this.p_hp <= 0.0;

  /// <summary>
  /// 50 current HP against an adjusted maximum of 125 gives 0.4.
  /// </summary>
  public float GetHPPercent() => (float) (this.p_hp / this.GetAbsHP());

  public bool IsPlayerUnit() => true;

  public List<Skill> GetAllSkills()
  {
    return new List<Skill>()
    {
      this.p_item1Prefab.Getskill1(),
      this.p_item1Prefab.Getskill2(),
      this.p_item2Prefab.Getskill1(),
      this.p_item2Prefab.Getskill2()
    };
  }

  public void SetpItem1Prefab(Item value) => this.p_item1Prefab = value;

  public void SetpItem2Prefab(Item value) => this.p_item2Prefab = value;

  public void SetAppearancePrefab(GameObject value) => this.apearance = value;

  public GameObject GetIdlePrefab() => this.idlePose;

  public GameObject GetIdlePose() => this.idlePose;

  public GameObject GetAttackPose() => this.attackPose;

  public GameObject GetDefensePose() => this.defensePose;

  public GameObject GetDeathPose() => this.deathPose;

  public Sprite GetPortrait() => this.portrait;

  public int GetNumDots() => this.currentDots.Count;

  /// <summary>
  /// The copy carries over current HP, all stats, poses, portrait and both items, but starts with
  /// no active DoTs.
  /// </summary>
  public IUnit GetCopy()
  {
    return this.Constructor(this.p_name, this.idlePose, this.attackPose, this.defensePose, this.deathPose, this.portrait, this.p_name, this.p_hp, this.p_maxHp, this.p_baseDamage, this.p_initiative, this.p_accuracy, this.p_dodgeModifier, this.p_baseDefenceModifier, this.p_item1Prefab, this.p_item2Prefab);
  }

  /// <summary>
  /// Lists the item-adjusted stats, one per line.
  /// </summary>
  public string GetPlayerStats()
  {
    return "Health: " + this.GetAbsHP() + "\nBase Damage: " + this.GetAbsDamageModifier() + "\nSpeed: " + this.GetAbsSpeedModifier() + "\nAccuracy: " + this.GetAbsAccuracyModifier() + "\nDodge: " + this.GetAbsDodgeModifier() + "\nProtection: " + this.GetAbsProtModifier();
  }
}
