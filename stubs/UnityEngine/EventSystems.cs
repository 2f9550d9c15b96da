// Stand-in for UnityEngine.EventSystems: pointer event data, the handler interfaces, UIBehaviour, and
// the dispatch that Unity's ExecuteEvents does for the host's pointer input.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
        public void Reset() { used = false; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta, pressPosition;
        public bool dragging;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>
    /// BeginDrag and EndDrag keep the numbers 13 and 14 that they have in Unity's EventTriggerType.
    /// Its other members, such as Drop, Scroll, Select and Submit, are left out here.
    /// </summary>
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, BeginDrag = 13, EndDrag }

    /// <summary>Passes pointer events on to the callbacks a scene wires to it.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public System.Collections.Generic.List<Entry> triggers = new System.Collections.Generic.List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers.Where(e => e.eventID == id).ToList()) e.callback.Invoke(data); }
        public void OnPointerEnter(PointerEventData d) { Execute(EventTriggerType.PointerEnter, d); }
        public void OnPointerExit(PointerEventData d) { Execute(EventTriggerType.PointerExit, d); }
        public void OnPointerDown(PointerEventData d) { Execute(EventTriggerType.PointerDown, d); }
        public void OnPointerUp(PointerEventData d) { Execute(EventTriggerType.PointerUp, d); }
        public void OnPointerClick(PointerEventData d) { Execute(EventTriggerType.PointerClick, d); }
        public void OnBeginDrag(PointerEventData d) { Execute(EventTriggerType.BeginDrag, d); }
        public void OnDrag(PointerEventData d) { Execute(EventTriggerType.Drag, d); }
        public void OnEndDrag(PointerEventData d) { Execute(EventTriggerType.EndDrag, d); }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    internal static class PointerDispatch
    {
        // As ExecuteEvents.ExecuteHierarchy: the first active object from go upward with an enabled
        // handler gets the event on all its handlers. A CanvasGroup that blocks no raycasts hides go.
        internal static bool Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call)
        {
            if (go == null || !CanvasGroup.BlocksRaycasts(go)) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                GameObject g = t.gameObject;
                if (!g.activeInHierarchy) continue;
                T[] handlers = g.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                    try { call(h, data); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
                // Returns whether any object handled the event, where Unity's ExecuteHierarchy
                // returns the GameObject that handled it, or null.
                return true;
            }
            return false;
        }
    }
}
