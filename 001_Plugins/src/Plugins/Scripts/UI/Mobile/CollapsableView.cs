/*
 * Base for views that react to a CollapsableContentHolder on the same object. Awake subscribes to
 * the holder's state change and routes true to OnShow and false to OnHide, both overridable.
 * OnDestroy unsubscribes.
 */
using UnityEngine;

namespace Plugins.Scripts.UI.Mobile
{
    [RequireComponent(typeof(CollapsableContentHolder))]
    public class CollapsableView : MonoBehaviour
    {
        CollapsableContentHolder _holder;

        protected virtual void Awake()
        {
            _holder = GetComponent<CollapsableContentHolder>();
            _holder.OnStateChange += StateChange;
        }

        protected virtual void OnDestroy()
        {
            // A Unity null check, so an already destroyed holder is skipped.
            if (_holder)
            {
                _holder.OnStateChange -= StateChange;
            }
        }

        private void StateChange(bool state)
        {
            if (state)
            {
                OnShow();
            }
            else
            {
                OnHide();
            }
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }
    }
}
