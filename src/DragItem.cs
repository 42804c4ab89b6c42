/*
 * Makes a UI item draggable: on drag start it records its world position, then follows the pointer
 * across the canvas plane, and on drag end it snaps back home. DragItemContainer handles the drop
 * and reads itemId.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set by ItemBlockGrid.AddOneItem and passed on to the drop target's callback.
    /// </summary>
    public int itemId;

    private Transform blockParent;
    private Canvas canv;
    private GameObject dragObj;

    private RectTransform canvasRect;
    private Vector3 homePos;


    void Start()
    {
        canv = UIInfoConfig.instance.canvas;
        canvasRect = canv.transform as RectTransform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragObj = gameObject;
        RectTransform rt = GetComponent<RectTransform>();
        homePos = rt.position;

        // With raycastTarget off, raycasts pass through the dragged image, so the target under the
        // pointer receives OnDrop; OnEndDrag turns it back on.
        dragObj.GetComponent<Image>().raycastTarget = false;

        ObjFollowMouse(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    { 
        ObjFollowMouse(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if(dragObj != null)
        {
            RectTransform dragRect = dragObj.GetComponent<RectTransform>();

            dragRect.position = homePos;
            dragRect.rotation = canvasRect.rotation;

            dragObj.GetComponent<Image>().raycastTarget = true;
        }
    }

    void ObjFollowMouse(PointerEventData eventData)
    {
        if (dragObj != null)
        {
            RectTransform dragRect = dragObj.GetComponent<RectTransform>();

            Vector3 worldPoint;
            // If the screen point misses the canvas plane, the item keeps its last position.
            var result = RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRect, eventData.position, eventData.pressEventCamera, out worldPoint);
            if (result)
            {
                dragRect.position = worldPoint;
                dragRect.rotation = canvasRect.rotation;
            }
        }
    }
}
