// Stand-in for Unity's UI (UnityEngine.UI.Selectable, ColorBlock, SpriteState): holds its state, colours and sprites; Select makes it the current selection.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) };

        public SpriteState spriteState { get; set; }

        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            // Only the interactable flag counts here; Unity's IsInteractable also returns false
            // when a parent CanvasGroup blocks interaction.
            return interactable;
        }

        public virtual void Select()
        {
            if (EventSystem.current == null)
                return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}
