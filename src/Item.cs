/*
 * Stores an item's display data, flat stat modifiers, two skills, a quality level and an
 * orientation as an editor-created asset, exposing each through a getter. EnemyUnit adds these
 * modifiers to its base stats and takes both of its skills from here.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "someItem", menuName = "Items/Item", order = 1)]
public class Item : ScriptableObject {
    //Was is das für ein Item?
    [SerializeField]
    private string Name = "NoNameItem";
    [SerializeField]
    private string Description = "NoDescription";
    [SerializeField]
    private Sprite Image;
    [SerializeField]
    private Sprite Icon;

    /// <summary>
    /// Added to a unit's base damage by GetAbsDamageModifier rather than multiplied.
    /// </summary>
    [SerializeField]
    private float DamageModifier;
    [SerializeField]
    private Skill skill1;
    [SerializeField]
    private Skill skill2;

    /// <summary>
    /// These are flat amounts summed onto the unit's base values in the Abs getters.
    /// </summary>
    [SerializeField]
    private float HPModifier;
    [SerializeField]
    private float SpeedModifier;
    [SerializeField]
    private float AccuracyModifier;
    [SerializeField]
    private float DodgeModifier;
    [SerializeField]
    private float ProtModifier;
    [SerializeField]
    private int QualityLevel;

    //Wie kann man es anwenden?
    public enum ItemOrientation { FRONT, BACK, DOWN}
    /// <summary>
    /// BACK unless changed in the inspector.
    /// </summary>
    [SerializeField]
    private ItemOrientation orientation = ItemOrientation.BACK;

    public string GetName()
    {
        return Name;
    }

    public string GetDescription()
    {
        return Description;
    }

    public Skill Getskill1()
    {
        return skill1;
    }

    public Skill Getskill2()
    {
        return skill2;
    }

    public Sprite GetImage()
    {
        return Image;
    }

    public Sprite GetIcon()
    {
        return Icon;
    }

    public float GetHPModifier()
    {
        return HPModifier;
    }

    public float GetSpeedModifier()
    {
        return SpeedModifier;
    }

    public float GetDamageModifier()
    {
        return DamageModifier;
    }
    public float GetAccuracyModifier()
    {
        return AccuracyModifier;
    }

    public float GetDodgeModifier()
    {
        return DodgeModifier;
    }

    public float GetProtModifier()
    {
        return ProtModifier;
    }

    public int GetQualityLevel()
    {
        return QualityLevel;
    }

    /// <summary>
    /// Maps the orientation to a display word; the default branch is reached only for a value
    /// outside the three enum members, such as one cast from an int, and then logs and falls back
    /// to "Front".
    /// </summary>
    public string GetOrientationString()
    {

        switch (orientation)
        {
            case ItemOrientation.FRONT:
                return "Front";
            case ItemOrientation.BACK:
                return "Back";
            case ItemOrientation.DOWN:
                return "Down";
            default:
                break;
        }
        Debug.Log("well... Fluperduck");
        return ("Front");
    }
}
