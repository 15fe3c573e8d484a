// Stand-in for Unity's UI (UnityEngine.UI.CanvasScaler): holds its scale settings; scales nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public ScaleMode uiScaleMode { get; set; }

        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);

        public float matchWidthOrHeight { get; set; }
    }
}
