/*
 * Drop target that passes any dropped object carrying a DragItem to onDragDown along with its
 * itemId; drops without one are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragItemContainer : MonoBehaviour, IDropHandler
{
    public delegate void DragDelegate(GameObject go, int eventId);
    public DragDelegate onDragDown;

	public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag != null)
        {
            DragItem item = eventData.pointerDrag.GetComponent<DragItem>();

            if (item != null)
            {
                onDragDown(eventData.pointerDrag, item.itemId);
            }
        }
    }
}
