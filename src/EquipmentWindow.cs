/// <summary>
/// Shows the equipment of one player unit.
/// </summary>
public class EquipmentWindow : BaseWindow
{
    public PlayerUnit unit;

    public void ChangeEquippedItem(int id, Item item)
    {
        if (id == 0)
        {
            unit.SetpItem1Prefab(item);
        }
        else if (id == 1)
        {
            unit.SetpItem2Prefab(item);
        }
    }
}
