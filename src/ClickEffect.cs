/*
 * Spawns a short-lived click effect at the pointer on each primary mouse press while isopen is
 * true, parenting it to this RectTransform and destroying it after 0.6 s.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour
{
    public static ClickEffect instance;
    public GameObject clickPfb;
    public Camera nguiCamera;

    [HideInInspector]
    public bool isopen=true;

    private RectTransform widget;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        widget = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isopen && Input.GetMouseButtonDown(0))
        {
            GameObject g = Instantiate(clickPfb, transform);
            g.transform.localPosition = GetMousePosition();
            g.SetActive(true);
            Destroy(g, 0.6f);
        }
    }

    public Vector3 GetMousePosition()
    {
        // Viewport coordinates run 0 to 1, so subtracting 0.5 centres them; e.g. (0.75, 0.5) in an
        // 800 by 600 rect gives local (200, 0, 0).
        Vector3 mouse = nguiCamera.ScreenToViewportPoint(Input.mousePosition);
        mouse = new Vector3((mouse.x - 0.5f) * (widget.rect.width), (mouse.y - 0.5f) * widget.rect.height, 0);
        return mouse;
    }
}
