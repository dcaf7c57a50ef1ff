/*
 * Declares what a combat unit exposes: pose prefabs, HP, damage and initiative figures,
 * index-addressed skills and items, damage-over-time handling and a player flag. In PlayerUnit,
 * each Abs value is the matching Base stat plus the modifiers of the unit's items. That class
 * backs GetNumSkills with a fixed count of four and IsSkillIndexValid with the range check that
 * GetSkillAtIndex applies.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IUnit
{
  IUnit GetCopy();

  GameObject GetIdlePrefab();

  GameObject GetIdlePose();

  GameObject GetAttackPose();

  GameObject GetDefensePose();

  GameObject GetDeathPose();

  string Getname();

  double GetHp();

  double GetMaxHp();

  double GetBaseDamage();

  double GetTotalDamage();

  double GetInitiative();

  List<Item> GetAllItems();

  Skill GetSkillAtIndex(int index);

  List<Skill> GetAllSkills();

  bool IsSkillIndexValid(int index);

  int GetNumSkills();

  void TakeDamage(float damage);

  bool IsDead();

  bool IsPlayerUnit();

  void AddDoT(DoT dot);

  float ApplyDots();

  int GetNumDots();

  float GetHPPercent();

  float GetBaseHP();

  float GetBaseSpeedModifier();

  float GetBaseDamageModifier();

  float GetBaseAccuracyModifier();

  float GetBaseDodgeModifier();

  float GetBaseProtModifier();

  float GetAbsHP();

  float GetAbsSpeedModifier();

  float GetAbsDamageModifier();

  float GetAbsAccuracyModifier();

  float GetAbsDodgeModifier();

  float GetAbsProtModifier();
}
