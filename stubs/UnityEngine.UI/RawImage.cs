// Stand-in for Unity's UI (UnityEngine.UI.RawImage): holds its texture; draws nothing.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
