/*
 * Defines a skill as a ScriptableObject asset with damage or heal multipliers, push or pull
 * distance, area radius, damage-over-time settings, crit chance, and the battlefield positions it
 * may be used from and may target. Positions 0–2 are the player back, mid and front slots and 3–7
 * are enemy slots 1 to 5. ToStatsString turns these settings into rich-text tooltip lines.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "someSkill", menuName = "Items/Skill", order = 2)]
public class Skill : ScriptableObject
{
  [SerializeField]
  private string name = "NoNameSkill";
  [SerializeField]
  private string description = "NoNameSkill";
  [SerializeField]
  private Sprite Icon;
  /// <summary>
  /// A positive value deals damage and a negative one heals, as a fraction of hero damage. Zero
  /// does neither.
  /// </summary>
  [SerializeField]
  private float attachModifier = 1f;
  [SerializeField]
  private float possibleAttackModifier = 1f;
  [SerializeField]
  private int pushDistance;
  /// <summary>
  /// Reaches the target and this many units on each side, so the default of 1 covers 3 units.
  /// </summary>
  [SerializeField]
  private int aoeRadius = 1;
  [SerializeField]
  private int dotTurns;
  [SerializeField]
  private float dotDamageModifier = 1f;
  [SerializeField]
  private float critChance = 0.1f;
  /// <summary>
  /// Target positions, checked through IsValidForPos. The canAttackFrom field below holds the
  /// positions the user may act from and is checked through IsValidFromPos.
  /// </summary>
  [SerializeField]
  private BattleFieldBools canAttackTo;
  [SerializeField]
  private BattleFieldBools canAttackFrom;

  /// <summary>
  /// Any position outside 0–7 is rejected.
  /// </summary>
  public bool IsValidFromPos(int pos)
  {
    switch (pos)
    {
      case 0:
        return this.canAttackFrom.PlayerBack;
      case 1:
        return this.canAttackFrom.PlayerMid;
      case 2:
        return this.canAttackFrom.PlayerFront;
      case 3:
        return this.canAttackFrom.Enemy1;
      case 4:
        return this.canAttackFrom.Enemy2;
      case 5:
        return this.canAttackFrom.Enemy3;
      case 6:
        return this.canAttackFrom.Enemy4;
      case 7:
        return this.canAttackFrom.Enemy5;
      default:
        return false;
    }
  }

  /// <summary>
  /// Same position numbering as IsValidFromPos, but checked against the target positions.
  /// </summary>
  public bool IsValidForPos(int pos)
  {
    switch (pos)
    {
      case 0:
        return this.canAttackTo.PlayerBack;
      case 1:
        return this.canAttackTo.PlayerMid;
      case 2:
        return this.canAttackTo.PlayerFront;
      case 3:
        return this.canAttackTo.Enemy1;
      case 4:
        return this.canAttackTo.Enemy2;
      case 5:
        return this.canAttackTo.Enemy3;
      case 6:
        return this.canAttackTo.Enemy4;
      case 7:
        return this.canAttackTo.Enemy5;
      default:
        return false;
    }
  }

  public string GetName() => this.name;

  public Sprite GetIcon() => this.Icon;

  public string GetDescription() => this.description;

  public float GetAttachModifier() => this.attachModifier;

  public float GetPossibleAttackModifier() => this.possibleAttackModifier;

  public int GetPushDistance() => this.pushDistance;

  public int GetAoERadius() => this.aoeRadius;

  public int GetDotTurns() => this.dotTurns;

  public float GetDotDamageModifier() => this.dotDamageModifier;

  public float GetCritChance() => this.critChance;

  public BattleFieldBools GetAllAttackablePos() => this.canAttackTo;

  public BattleFieldBools GetAllOriginPos() => this.canAttackFrom;

  /// <summary>
  /// Builds text with Unity rich-text tags, so it needs a UI text component that has rich text
  /// enabled.
  /// </summary>
  public string ToStatsString()
  {
    string stats = "<b>" + this.name + "</b>\n";
    // The range runs from attachModifier to attachModifier plus possibleAttackModifier: 1 and 0.5
    // give "Deals 100% to 150%".
    if (this.attachModifier > 0)
      stats += "<color=#ff9980>Deals " + (this.attachModifier * 100f).ToString("f0") + "% to " + ((this.attachModifier + this.possibleAttackModifier) * 100f).ToString("f0") + "%</color> of Hero Damage \n";
    // The signs are flipped so the numbers read as positive: -0.5 and -0.25 give "Heals for 50% to
    // 75%".
    if (this.attachModifier < 0)
      stats += "<color=#00cc99>Heals for " + (this.attachModifier * -100f).ToString("f0") + "% to " + ((this.attachModifier + this.possibleAttackModifier) * -100f).ToString("f0") + "%</color> of Hero Damage \n";
    stats += "Can hit from: <color=aqua>" + this.canAttackFrom.ToString() + "</color>\n" + "Can reach to: <color=#ff6600>" + this.canAttackTo.ToString() + "</color>\n";
    if (this.pushDistance > 0)
      stats += "pushes " + this.pushDistance + " slots \n";
    if (this.pushDistance < 0)
      stats += "pulls " + (this.pushDistance * -1) + " slots towards you\n";
    // Uses the 2r+1 rule, so a radius of 2 reports up to 5 units.
    if (this.aoeRadius != 0)
      stats += "has a radius of " + this.aoeRadius + " to hit up to " + (this.aoeRadius * 2 + 1) + " units\n";
    // Needs a nonzero turn count, and the sign of the damage modifier picks the damage line or the
    // heal line. A modifier of 0 prints neither.
    if (this.dotTurns != 0 && this.dotDamageModifier > 0)
      stats += "Deals " + this.dotDamageModifier.ToString("f1") + " damage for " + this.dotTurns + " turns\n";
    if (this.dotTurns != 0 && this.dotDamageModifier < 0)
      stats += "Heals for " + (this.dotDamageModifier * -1f).ToString("f1") + " HP for " + this.dotTurns + " turns\n";
    // The default of 0.1 prints as "crit chance: 10%".
    if (this.critChance > 0)
      stats += "crit chance: " + (this.critChance * 100f).ToString("f0") + "%";
    return stats;
  }
}
