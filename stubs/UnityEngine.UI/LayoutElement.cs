// Stand-in for Unity's UI (UnityEngine.UI.LayoutElement): holds its layout sizes (-1 = unset) and ignore flag.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public virtual bool ignoreLayout { get; set; }

        public virtual float minHeight { get; set; } = -1;

        public virtual float preferredWidth { get; set; } = -1;

        public virtual float preferredHeight { get; set; } = -1;
    }
}
