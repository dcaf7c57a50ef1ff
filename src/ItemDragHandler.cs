/*
 * Moves a UI item with the mouse while it is dragged and, on release, either re-parents it into
 * the slot held in the static droppedSlot or puts it back where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Shared by every handler and reset to null after each drag, so a value lasts only from a drop
    /// to the end of that drag.
    /// </summary>
    public static BaseItemSlot droppedSlot;
    BaseItemSlot currentSlot;
    Vector3 startPos;

    void Start()
    {
        currentSlot = transform.parent.GetComponent<BaseItemSlot>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPos = transform.position;
        // With raycasts off, the pointer hits the slot under the item instead of the item itself;
        // this needs a CanvasGroup on the same object.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (droppedSlot)
        {
            transform.SetParent(droppedSlot.transform);
            // The old slot is refreshed after the item has already been moved out of it.
            currentSlot.UpdateSlotUI();
            currentSlot = droppedSlot;
            droppedSlot.UpdateSlotUI();
            // Centres the item inside its new slot.
            transform.localPosition = Vector3.zero;
        }
        else
        {
            transform.position = startPos;
        }

        droppedSlot = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
