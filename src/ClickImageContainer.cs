/*
 * Forwards a completed pointer click on this object to onClickDown with its own GameObject;
 * pointer-down does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickImageContainer : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
    public delegate void PointerDownDelegate(GameObject go);
    public PointerDownDelegate onClickDown;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClickDown(gameObject);
    }
}
