// Stand-in for Unity's UI (UnityEngine.EventSystems.ExecuteEvents): calls a handler interface on the target's active components.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler
        {
            get { return (handler, eventData) => handler.OnPointerEnter((PointerEventData)eventData); }
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = new List<T>();
            if (target != null && target.activeInHierarchy)
            {
                foreach (var handler in target.GetComponentsInChildren<T>())
                {
                    var component = (Component)(object)handler;
                    var behaviour = component as Behaviour;
                    if (component.gameObject == target && (behaviour == null || behaviour.isActiveAndEnabled))
                        handlers.Add(handler);
                }
            }
            // An exception from one handler stops the rest and reaches the caller, while Unity
            // logs it and goes on to the next handler.
            foreach (var handler in handlers)
                functor(handler, eventData);
            return handlers.Count > 0;
        }
    }
}
