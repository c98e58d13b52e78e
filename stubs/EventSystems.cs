// Stand-in for Unity's UnityEngine.EventSystems (not the package): the host hands pointer events to the handlers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>The pointer's screen position.</summary>
        public Vector2 position;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
