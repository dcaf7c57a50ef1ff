using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot that holds at most one InventoryItem child.
/// </summary>
public class BaseItemSlot : MonoBehaviour
{
    public bool isFull;

    public InventoryItem GetContent()
    {
        return GetComponentInChildren<InventoryItem>(true);
    }

    /// <summary>
    /// Builds a draggable visual for the item as this slot's child.
    /// </summary>
    public void Setup(Item item)
    {
        GameObject visual = new GameObject(item.GetName());
        visual.transform.SetParent(transform, false);
        visual.AddComponent<Image>();
        visual.AddComponent<CanvasGroup>();
        visual.AddComponent<InventoryItem>().Item = item;
        visual.AddComponent<ItemDragHandler>();
        isFull = true;
    }

    public void UpdateSlotUI()
    {
        isFull = GetContent() != null;
    }
}
