/*
 * Holds an enemy's stats, pose prefabs and a single item as a ScriptableObject asset and answers
 * the IUnit queries on it. Base values are the serialized doubles cast to float, and each Abs
 * value adds the matching modifier of every item from GetAllItems, which is just p_item1Prefab;
 * that item also supplies both skills. Current HP lives in p_hp, which TakeDamage and ApplyDots
 * lower and ResetUnit restores to p_maxHp. GetCopy builds a separate in-memory instance through
 * Constructor, so callers can change HP on the copy without touching the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "someEnemyUnit", menuName = "Units/Enemy", order = 4)]
public class EnemyUnit : ScriptableObject, IUnit
{

    /// <summary>
    /// Starts at -1, so the unit counts as dead by IsDead until ResetUnit sets it to p_maxHp;
    /// hidden from the inspector but still serialized, and GetCopy carries the current value over.
    /// </summary>
    [HideInInspector][SerializeField] double p_hp = -1;

    [SerializeField] private GameObject apearance;
    [SerializeField] private GameObject idlePose;
    [SerializeField] private GameObject attackPose;
    [SerializeField] private GameObject defensePose;
    [SerializeField] private GameObject deathPose;

    [SerializeField] string p_name;
    
    [SerializeField] double p_maxHp;
    [SerializeField] double p_baseDamage;
    [SerializeField] double p_initiative;
    [SerializeField] double p_accuracy;
    [SerializeField] double p_dodgeModifier;
    [SerializeField] double p_baseDefenceModifier;
    /// <summary>
    /// Active damage-over-time effects that ApplyDots works through and removes once spent.
    /// </summary>
    [SerializeField] List<DoT> currentDots = new List<DoT>();
    [SerializeField] Item p_item1Prefab;

    /// <summary>
    /// Builds a fresh instance from the given values and this unit's death pose; currentDots are
    /// not passed, so a copy keeps the default list.
    /// </summary>
    EnemyUnit Constructor(GameObject apearance, GameObject idlePose, GameObject attackPose, GameObject defensePose, string p_name, double p_hp, double p_maxHp, double p_baseDamage, double p_initiative, double p_accuracy, double p_dodgeModifier, double p_baseDefenceModifier, Item p_item1Prefab)
    {
        // CreateInstance makes an in-memory ScriptableObject, not an asset on disk.
        EnemyUnit ret = CreateInstance<EnemyUnit>();
        ret.apearance = apearance;
        ret.idlePose = idlePose;
        ret.attackPose = attackPose;
        ret.defensePose = defensePose;
        ret.deathPose = deathPose;

        ret.p_name = p_name;
        ret.p_hp = p_hp;
        ret.p_maxHp = p_maxHp;
        ret.p_baseDamage = p_baseDamage;
        ret.p_initiative = p_initiative;
        ret.p_accuracy = p_accuracy;
        ret.p_dodgeModifier = p_dodgeModifier;
        ret.p_baseDefenceModifier = p_baseDefenceModifier;
        ret.p_item1Prefab = p_item1Prefab;
        return ret;
    }

    public double GetBaseDamage()
    {
        return p_baseDamage;
    }

    public double GetHp()
    {
        return p_hp;
    }

    public double GetInitiative()
    {
        return p_initiative;
    }

    public double GetMaxHp()
    {
        return p_maxHp;
    }

    public string Getname()
    {
        return p_name;
    }

    /// <summary>
    /// Restores full HP only; currentDots are left as they are.
    /// </summary>
    public void ResetUnit()
    {
        p_hp = p_maxHp;
    }

    public List<Item> GetAllItems()
    {
        List<Item> ret = new List<Item> { };
        ret.Add(p_item1Prefab);
        return ret;
    }

    public Skill GetSkillAtIndex(int index)
    {
        // Anything outside 0 to GetNumSkills()-1 gives null; 0 maps to the item's first skill and
        // 1 to its second, so p_item1Prefab must be assigned.
        if(index < 0 || index >= GetNumSkills())
        {
            return null;
        }
        switch (index)
        {
            case 0:
                return p_item1Prefab.Getskill1();
            case 1:
                return p_item1Prefab.Getskill2();
        }
        return null;
    }

    public float GetBaseHP()
    {
        // Reads current p_hp, not p_maxHp, so after 30 damage on a 100 HP unit this returns 70.
        return (float)(p_hp);
    }

    public float GetBaseSpeedModifier()
    {
        return (float)(p_initiative);
    }

    public float GetBaseDamageModifier()
    {
        return (float)(p_baseDamage);
    }

    public float GetBaseAccuracyModifier()
    {
        return (float)(p_accuracy);
    }

    public float GetBaseDodgeModifier()
    {
        return (float)(p_dodgeModifier);
    }

    public float GetBaseProtModifier()
    {
        return (float)(p_baseDefenceModifier);
    }

    /// <summary>
    /// Base value plus each item's modifier; with current HP 70 and an item HPModifier of 10 the
    /// result is 80. The Abs getters below follow the same pattern.
    /// </summary>
    public float GetAbsHP()
    {
        float ret = GetBaseHP();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetHPModifier();
        }
        return ret;
    }

    public float GetAbsSpeedModifier()
    {
        float ret = GetBaseSpeedModifier();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetSpeedModifier();
        }
        return ret;
    }

    public float GetAbsDamageModifier()
    {
        float ret = GetBaseDamageModifier();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetDamageModifier();
        }
        return ret;
    }

    public float GetAbsAccuracyModifier()
    {
        float ret = GetBaseAccuracyModifier();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetAccuracyModifier();
        }
        return ret;
    }

    public float GetAbsDodgeModifier()
    {
        float ret = GetBaseDodgeModifier();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetDodgeModifier();
        }
        return ret;
    }
    public float GetAbsProtModifier()
    {
        float ret = GetBaseProtModifier();
        foreach (Item i in GetAllItems())
        {
            ret += i.GetProtModifier();
        }
        return ret;
    }

    public bool IsSkillIndexValid(int index)
    {
        return (index >= 0 && index < GetNumSkills());
    }

    public int GetNumSkills()
    {
        // Fixed at two, matching the two skill getters on the item.
        return 2;
    }

    public double GetTotalDamage()
    {
        Debug.LogWarning("currently total damage doesnt look at the equipment");
        return GetBaseDamage();
    }

    /// <summary>
    /// No clamp at zero; HP may go negative, which IsDead still reads as dead.
    /// </summary>
    public void TakeDamage(float damage)
    {
        p_hp -= damage;
    }

    public bool IsDead()
    {
        return (p_hp <= 0);
    }

    public void AddDoT(DoT dot)
    {
        currentDots.Add(dot);
    }
    /// <summary>
    /// Deals each active DoT's damage through TakeDamage, lowers its duration and returns the total
    /// damage dealt in this call.
    /// </summary>
    public float ApplyDots()
    {
        float ret = 0;
        // The index only advances when nothing was removed, because RemoveAt shifts the next entry
        // into position i.
        for (int i = 0; i < currentDots.Count; )
        {
            DoT dot = currentDots[i];
            if (dot.duration > 0)
            {
                Debug.LogError("applied " + dot.damage + " dot to class");
                TakeDamage(dot.damage);
                ret += dot.damage;
                dot.duration--;
            }
            // Removal is decided on the already lowered duration, so a DoT with duration 1 and
            // damage 5 deals 5 and is dropped in the same call, while one with duration 0 deals
            // nothing and is dropped.
            if (dot.duration <= 0)
            {
                currentDots.RemoveAt(i);
            }
            else
            {
                i++;
            }

        }
        return ret;
    }

    public float GetHPPercent()
    {
        // Ratio of current to max HP, so 25 of 100 gives 0.25; with p_maxHp at 0 the double
        // division yields infinity or NaN instead of throwing.
        return (float)(p_hp / p_maxHp);
    }

    public bool IsPlayerUnit()
    {
        return false;
    }

    /// <summary>
    /// The same two skills GetSkillAtIndex serves, in index order; a null skill on the item stays
    /// in the list as a null entry.
    /// </summary>
    public List<Skill> GetAllSkills()
    {
        List<Skill> dump_skills = new List<Skill>();
        dump_skills.Add(p_item1Prefab.Getskill1());
        dump_skills.Add(p_item1Prefab.Getskill2());
        return dump_skills;
    }

    public GameObject GetIdlePrefab()
    {
        return this.idlePose;
    }

    public void SetAppearancePrefab(GameObject value)
    {
        this.apearance = value;
    }

    public GameObject GetIdlePose() { return idlePose; }

    public GameObject GetAttackPose() { return attackPose; }

    public GameObject GetDefensePose() { return defensePose; }

    public GameObject GetDeathPose() { return deathPose; }

    public int GetNumDots()
    {
        return currentDots.Count;
    }

    public IUnit GetCopy()
    {
        // Carries the current p_hp and shares the same prefab and item references, so damage to
        // the copy leaves this asset's HP alone.
        return Constructor(apearance, idlePose, attackPose, defensePose, p_name, p_hp, p_maxHp, p_baseDamage, p_initiative, p_accuracy, p_dodgeModifier, p_baseDefenceModifier,p_item1Prefab);
    }
}
