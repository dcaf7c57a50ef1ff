/*
 * Lets an inventory slot take an item dragged out of an equipment slot and, when this slot is
 * occupied, swaps the two items and reports the newly equipped item to the EquipmentWindow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : BaseItemSlot, IDropHandler
{
    [SerializeField]
    Inventory inventory;

    public void OnDrop(PointerEventData eventData)
    {
        InventoryItem droppedItem = eventData.pointerDrag.GetComponent<InventoryItem>();
        // Only drops from an equipment slot are handled; drags from other inventory slots, and
        // drops onto an empty slot, have no effect here.
        if(droppedItem.GetComponentInParent<EquipmentSlot>()!=null)
        {
            if (GetContent() != null)
            {
                InventoryItem oldItem = GetContent();
                Destroy(GetComponentInChildren<InventoryItem>().gameObject);
                Setup(droppedItem.Item);
                droppedItem.Item = oldItem.Item;
                droppedItem.GetComponentInParent<EquipmentSlot>().GetComponentInParent<EquipmentWindow>().ChangeEquippedItem(droppedItem.GetComponentInParent<EquipmentSlot>().id, droppedItem.Item);
                isFull = true;

                // Clearing this makes ItemDragHandler.OnEndDrag, which Unity's event system runs
                // after OnDrop, return the dragged object to its start position in the equipment
                // slot, where it now holds the swapped item.
                ItemDragHandler.droppedSlot = null;
            }
        }
    }
}
