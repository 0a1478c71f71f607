// Stand-in for the Unity engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems),
// which can't be had here: the members src/ calls; the host sends the pointer events.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>
    /// Shown while enabled.
    /// </summary>
    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        // The move since the last event, in screen pixels.
        public Vector2 delta;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
