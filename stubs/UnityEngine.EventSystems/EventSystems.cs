// Stand-in for Unity's UnityEngine.EventSystems: the handler interfaces, PointerEventData and UIBehaviour.
// No EventSystem type here: it would clash with Ixberex.EventSystem.

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }

    /// <summary>
    /// Base of the UI widgets.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Active in the hierarchy and enabled, as Unity's UIBehaviour.IsActive.
        /// </summary>
        public virtual bool IsActive()
        {
            return gameObject.activeInHierarchy && enabled;
        }
    }
}
