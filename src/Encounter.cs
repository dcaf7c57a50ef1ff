/*
 * Defines an editor-created group of up to five enemy slots and turns it into a list of fresh
 * EnemyUnit instances, so changes made through TakeDamage land on the copies and not on the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "someEncounter", menuName = "Units/EnemyEcounter", order = 6)]
public class Encounter : ScriptableObject
{
    [Header("Enemys(may be left empty)")]
    public EnemyUnit enemy1;
    public EnemyUnit enemy2;
    public EnemyUnit enemy3;
    public EnemyUnit enemy4;
    public EnemyUnit enemy5;



    /// <summary>
    /// Empty slots are skipped, so the list is compacted: with only enemy1 and enemy3 set, the
    /// result has two entries at indexes 0 and 1, in slot order.
    /// </summary>
    public List<EnemyUnit> GetAllEnemysInOrder()
    {
        List<EnemyUnit> ret = new List<EnemyUnit>();
        if (enemy1 != null)
        {
            ret.Add(enemy1.GetCopy() as EnemyUnit);
        }
        if (enemy2 != null)
        {
            ret.Add(enemy2.GetCopy() as EnemyUnit);
        }
        if (enemy3 != null)
        {
            ret.Add(enemy3.GetCopy() as EnemyUnit);
        }
        if (enemy4 != null)
        {
            ret.Add(enemy4.GetCopy() as EnemyUnit);
        }
        if (enemy5 != null)
        {
            ret.Add(enemy5.GetCopy() as EnemyUnit);
        }

        return ret;
    }
}
