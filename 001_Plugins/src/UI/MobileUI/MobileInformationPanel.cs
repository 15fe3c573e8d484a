/*
 * Makes the panel pop in each time it is enabled by scaling it from zero to full size over one
 * second with a bouncing ease. Any running tween is killed on enable, disable and destroy, so
 * tweens do not overlap or keep running once the panel is hidden or gone.
 */
using DG.Tweening;
using UnityEngine;

namespace UI.MobileUI
{
    public class MobileInformationPanel : MonoBehaviour
    {
        private DG.Tweening.Tweener _anim;

        private void OnEnable()
        {
            KillAnim();
            transform.localScale = Vector3.zero;
            _anim = transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce);
        }

        private void OnDisable()
        {
            KillAnim();
        }

        private void OnDestroy()
        {
            KillAnim();
        }

        private void KillAnim()
        {
            if (_anim != null)
            {
                _anim.Kill(false);
            }
        }
    }
}
