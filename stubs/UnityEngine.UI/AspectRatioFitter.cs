// Stand-in for Unity's UI (UnityEngine.UI.AspectRatioFitter): holds its aspect ratio; resizes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio { get; set; } = 1;
    }
}
