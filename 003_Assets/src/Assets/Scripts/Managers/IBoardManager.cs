/*
 * Contract for smart board and blackboard display: show, close, show an image by name, and
 * IEnumerator texture builders that a Unity coroutine can run over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public interface IBoardManager
    {
        Texture2D SmartBoardTexture { get; set; }
        Texture2D BlackBoardTexture { get; set; }

        void ShowSmartBoard();

        void CloseSmartBoard();

        void ShowBlackBoard();

        void CloseBlackBoard();

        void ShowImage(string imgName);

        IEnumerator CreateSmartBoardTexture();

        IEnumerator CreateBlackBoardTexture();
    }
}
