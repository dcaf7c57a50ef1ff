using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The visual of one item in a slot; setting the item shows its icon.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    Item item;

    public Item Item
    {
        get { return item; }
        set
        {
            item = value;
            GetComponent<Image>().sprite = item.GetIcon();
        }
    }
}
