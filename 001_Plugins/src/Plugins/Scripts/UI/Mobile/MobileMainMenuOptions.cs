/*
 * Slides the main-menu options panel off to the right when navigation leaves MainMenu2 and slides
 * it back when navigation returns. It subscribes to MenuNavigator.NavigationEvent in Start and
 * unsubscribes in OnDestroy. On leaving, a flag lets LateUpdate push the panel past the right
 * screen edge at 400 units per second and hide it once 200 units out. On return, the panel is
 * hidden and placed 200 units right; a DOTween tween waits 1 second, shows the panel and slides it
 * to x = 0 over 0.5 seconds. Any running tween is killed first so the two motions do not overlap.
 */
using DG.Tweening;
using UnityEngine;

namespace Plugins.Scripts.UI.Mobile
{
    public class MobileMainMenuOptions : MonoBehaviour
    {
        private const float OutOffset = 200f;
        private float _posX;
        private bool _out;
        private Tweener _anim;

        private void Start()
        {
            MenuNavigator.NavigationEvent += OnSwitch;
        }

        private void OnDestroy()
        {
            MenuNavigator.NavigationEvent -= OnSwitch;
        }

        private void OnSwitch(MenuType from, MenuType to)
        {
            if (@from == MenuType.MainMenu2)
            {
                _out = true;
                _posX = 0f;
                if (_anim != null)
                {
                    _anim.Kill();
                }
            }
            else if (to == MenuType.MainMenu2)
            {
                _out = false;
                var rt = (RectTransform)transform;
                gameObject.SetActive(false);
                if (_anim != null)
                {
                    _anim.Kill();
                }
                rt.anchoredPosition = new Vector2(OutOffset, rt.anchoredPosition.y);
                _anim = rt.DOAnchorPosX(0, 0.5f).OnStart(() =>gameObject.SetActive(true)).SetDelay(1);
            }
        }

        private void LateUpdate()
        {
            if (_out)
            {
                _posX = Mathf.MoveTowards(_posX, OutOffset, Time.deltaTime * 400);
                // At 400 units per second the 200-unit exit takes about half a second.
                if (Mathf.Approximately(_posX, OutOffset))
                {
                    _out = false;
                    gameObject.SetActive(false);
                }
                transform.position = new Vector3(Screen.width + _posX, transform.position.y);
            }
        }
    }
}
