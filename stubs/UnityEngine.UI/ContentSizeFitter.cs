// Stand-in for Unity's UI (UnityEngine.UI.ContentSizeFitter): holds its fit modes; resizes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        public FitMode horizontalFit { get; set; }

        public FitMode verticalFit { get; set; }
    }
}
