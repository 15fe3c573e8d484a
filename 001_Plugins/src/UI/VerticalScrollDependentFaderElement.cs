/*
 * Each LateUpdate, fades and scales an item in a vertical scroll list by how far its centre is
 * from the content's scroll offset. Items whose closeness value falls below ClickThreshold also
 * have their child Selectable disabled, so they can't be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class VerticalScrollDependentFaderElement : MonoBehaviour
    {
        [SerializeField]
        private float _thresholdDistance = 100;

        [SerializeField]
        private AnimationCurve _alphaCurve;

        [SerializeField]
        private AnimationCurve _scaleCurve;

        private RectTransform _rect;
        private RectTransform _content;
        private CanvasGroup _group;

        private Selectable _selectable;

        private const float ClickThreshold = 0.1f;

        private void Start()
        {
            _rect = (RectTransform)transform;
            _content = (RectTransform)transform.parent;
            _group = GetComponent<CanvasGroup>();
            _selectable = GetComponentInChildren<Selectable>();
        }

        private void LateUpdate()
        {
            var contentPosition = _content.anchoredPosition.y;

            var myPosition = -(_rect.anchoredPosition.y + _rect.rect.height / 2);

            // The value runs from 1 at zero distance down to 0 at the threshold. With a threshold
            // of 100, a gap of 30 gives 0.7, and any gap of 100 or more clamps to 0. A gap above
            // 90 drops below ClickThreshold.
            var evalFloat = 1 - Mathf.Min(Mathf.Abs(myPosition - contentPosition) / _thresholdDistance, 1);

            _group.alpha = _alphaCurve.Evaluate(evalFloat);
            _rect.localScale = Vector3.one * _scaleCurve.Evaluate(evalFloat);
            
            if (_selectable)
            {
                if (evalFloat < ClickThreshold && _selectable.enabled)
                {
                    _selectable.enabled = false;
                }else if (evalFloat >= ClickThreshold && !_selectable.enabled)
                {
                    _selectable.enabled = true;
                }
            }
        }
    }
}
