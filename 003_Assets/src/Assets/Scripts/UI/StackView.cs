/*
 * Keeps an ordered stack of UIElements parented under this object, and uses the CanvasGroup so the
 * panel takes input only while the stack has elements. Add reparents an element and brings this
 * panel to the front. Remove and Clear close elements and switch input off once the stack is
 * empty. RemoveHelper puts an element back under its recorded parent, destroys the wrapper it sat
 * in, and shifts the later elements to close the gap.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class StackView : MonoBehaviour
    {
        /// <summary>
        /// Elements in the order they were added; Add rejects duplicates, so each element appears
        /// at most once.
        /// </summary>
        List<UIElement> _stackElements;
        Dictionary<UIElement, Transform> _elementOriginalParents;
        VerticalLayoutGroup _layout;
        CanvasGroup _cvgrp;

        /// <summary>
        /// Write-only. Setting both flags together means an empty stack neither reacts to clicks
        /// nor swallows raycasts meant for UI behind it.
        /// </summary>
        bool Interactable
        {
            set
            {
                _cvgrp.interactable = value;
                _cvgrp.blocksRaycasts = value;
            }
        }

        void Awake()
        {
            _stackElements = new List<UIElement>();
            _elementOriginalParents = new Dictionary<UIElement, Transform>();
            _layout = GetComponentInChildren<VerticalLayoutGroup>();
            _cvgrp = GetComponent<CanvasGroup>();
        }

        public bool Add(UIElement element)
        {
            if (_stackElements.Contains(element)) return false;

            Interactable = true;

            // Making this panel the last sibling draws it above its siblings.
            transform.SetAsLastSibling();

            element.transform.SetParent(transform);
            element.transform.localScale = Vector3.one;

            _stackElements.Add(element);

            return true;
        }

        /// <summary>
        /// Always returns true, even when the element was not in the list. The element is closed
        /// but stays parented here.
        /// </summary>
        public bool Remove(UIElement element)
        {
            _stackElements.Remove(element);

            element.CloseElement();

            if (_stackElements.Count == 0)
            {
                Interactable = false;
            }

            return true;
        }

        void RemoveHelper(UIElement element, UnityEngine.Events.UnityEvent ev)
        {
            // Only elements with a recorded original parent are handled; any other element is left
            // untouched.
            if (!_elementOriginalParents.ContainsKey(element))
                return;
            var tempParent = element.transform.parent;
            element.GetComponent<RectTransform>().SetParent(_elementOriginalParents[element]);
            Destroy(tempParent.gameObject);
            var elementIndex = _stackElements.IndexOf(element);
            var elementHeight = element.GetComponent<RectTransform>().rect.height;
            // Example: removing index 1 with height 40 and spacing 10 moves index 2 down by 50 and
            // index 3 down by 60, because the offset grows by one spacing per step.
            for (var i = elementIndex + 1; i < _stackElements.Count; i++)
            {
                var rt = _stackElements[i].GetComponent<RectTransform>();
                rt.localPosition += new Vector3(0f, -(elementHeight + (_layout.spacing * (i - elementIndex))), 0f);
            }

            _stackElements.Remove(element);
            _elementOriginalParents.Remove(element);
            element.CloseElement();
            Destroy(element.gameObject);

            if (_stackElements.Count == 0)
            {
                Interactable = false;
            }
        }

        public void Clear()
        {
            foreach (var element in _stackElements)
            {
                element.CloseElement();
                Destroy(element);
            }
            _stackElements.Clear();
            Interactable = false;
        }
    }
}
