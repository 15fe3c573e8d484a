// Stand-in for Unity's UI (UnityEngine.UI.Graphic, MaskableGraphic): holds its colour and raycast flag; draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public virtual bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // Fades the rendered alpha, which is not the colour; nothing is rendered here.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
