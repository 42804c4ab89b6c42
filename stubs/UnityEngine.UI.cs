// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// only the types and members that src/ and the start use.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public bool raycastTarget = true;

        /// <summary>
        /// Does nothing here, while Unity's SetNativeSize resizes the RectTransform to the sprite's
        /// own pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
        public GameObject pointerDrag;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}
