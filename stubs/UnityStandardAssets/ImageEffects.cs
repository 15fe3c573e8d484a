// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects.PostEffectsBase, VignetteAndChromaticAberration): the effect holds its settings; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : MonoBehaviour
    {
    }

    public class VignetteAndChromaticAberration : PostEffectsBase
    {
        public float blur = 0.0f;
    }
}
