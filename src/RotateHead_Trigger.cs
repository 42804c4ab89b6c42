/*
 * Turns this object to follow the pointer once a press has been held for triggerTime seconds, and
 * fires onCircleEnd when the accumulated turning reaches cycleNum full turns in either direction.
 * Update arms the drag when the hold time passes, and OnDrag measures the angle between successive
 * pointer directions around the object. Releasing the pointer or leaving the object snaps its
 * rotation back to the canvas's.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateHead_Trigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    public delegate void CircleDelegate(GameObject go);
    public CircleDelegate onCircleEnd;

    [Range(0.1f, 2f)]
    public float triggerTime = 0.2f;
    [Range(20f, 100f)]
    public float mindistance = 20f;
    [Range(1, 10)]
    public int cycleNum = 2;

    private bool isPointerDown;
    private bool longPressTriggered;
    private float timePressStarted;
    private bool triggerOne;
    private float angleSum;
    private Vector2 lastPos = Vector2.zero;

    RectTransform canvas;
    private RectTransform rectThis;
    Vector2 thisPos;

    void Start()
    {
        canvas = UIInfoConfig.instance.canvas.transform as RectTransform;
        rectThis = GetComponent<RectTransform>();
        // The centre is captured only here, so OnDrag does not see later moves of the object.
        thisPos = new Vector2(rectThis.localPosition.x, rectThis.localPosition.y);
    }

    void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            // Arming clears the turn total, the one-shot flag and the last direction, so each
            // press starts from zero.
            if (Time.time - timePressStarted > triggerTime)
            {
                longPressTriggered = true;
                triggerOne = false;
                angleSum = 0f;
                lastPos = Vector2.zero;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("抬起点击");
        isPointerDown = false;
        rectThis.rotation = canvas.rotation;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
        rectThis.rotation = canvas.rotation;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!longPressTriggered)
        {
            return;
        }

        Vector2 mousepos = eventData.position;
        Vector2 workpos;
        bool result = RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, mousepos, eventData.pressEventCamera, out workpos);
        if (result)
        {
            //与本身越近的越有可能被过滤
            float thisDis = Vector2.Distance(thisPos, workpos);
            // Points within mindistance of the centre are skipped, because small moves there swing
            // the direction widely.
            if (thisDis < mindistance)
            {
                return;
            }

            // Vector2.zero means no previous direction; the first valid point only records one.
            if (lastPos == Vector2.zero)
            {
                lastPos = workpos - thisPos;
                return;
            }

            Vector2 workdir = workpos - thisPos;
            float angle = Vector2.Angle(lastPos, workdir);

            // Vector2.Angle is unsigned (0 to 180); the z of the cross product gives the turn
            // sense, and rotating about Vector3.back with the flipped sign makes the object turn
            // with the pointer.
            angle = (Vector3.Cross(lastPos, workdir).z > 0) ? -angle : angle;
            lastPos = workdir;

            rectThis.Rotate(Vector3.back, angle);
            angleSum += angle;
            // With cycleNum 2 this fires past +720 or -720 degrees; triggerOne then blocks further
            // calls during this press.
            if (angleSum > (360f * cycleNum) || angleSum < -(360f * cycleNum))
            {
                if (!triggerOne)
                {
                    triggerOne = true;
                    angleSum = 0;
                    Debug.Log("触发拖拽圈数" + cycleNum);
                    if (onCircleEnd != null)
                    {
                        onCircleEnd(gameObject);
                    }
                }
            }
        }
    }
}
