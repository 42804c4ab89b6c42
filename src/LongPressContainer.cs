/*
 * Fires onLongPress once when a press on this object lasts longer than triggerTime seconds;
 * lifting the pointer or leaving the object first cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LongPressContainer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public delegate void LongPressDelegate(GameObject go); 
    public LongPressDelegate onLongPress;

    public float triggerTime = 1.0f;

    private bool isPointerDown;
    private bool longPressTriggered;
    private float timePressStarted;

    void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            // Uses Time.time, so with triggerTime 1 the callback fires on the first frame more
            // than 1 s after the press; longPressTriggered then blocks repeats until the next
            // press.
            if (Time.time - timePressStarted > triggerTime)
            {
                longPressTriggered = true;
                Debug.Log("触发长按");
                if(onLongPress != null)
                {
                    onLongPress(gameObject);
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("开始点击");
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("抬起点击");
        isPointerDown = false;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
    }
}
