/// <summary>
/// An item slot of the equipment window; id 0 is the unit's first item, 1 its second.
/// </summary>
public class EquipmentSlot : BaseItemSlot
{
    public int id;
}
