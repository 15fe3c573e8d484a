/*
 * UI element that exposes a toggle and a raw image as public fields.
 */
using Assets.Scripts.UI;
using UnityEngine.UI;

public class TeacherVideoStream : UIElement {
    public Toggle Toggle;
    public RawImage Image;

    public void Init(string address) {
    }
}
