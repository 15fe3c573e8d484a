using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Scripts.UI;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// Console component - Tool used throughout development for visualizing important data
    /// </summary>
    public class Console : MonoBehaviour
    {
        // Private members
        private Text _consoleText;
        private Text _dateText;

        private Movement _movement;
        private RectTransform _thisTransform;

        private const float MoveSpd = 8.0f;
        private float _windowHeight;

        private enum Movement : byte
        {
            StayUp,
            StayDown,
            MoveDown,
            MoveUp
        }

        /// <summary>
        /// Logs a message to console
        /// </summary>
        /// <param name="msg">Message to be logged</param>
        public static void Log(string msg)
        {
            if (ConsoleLog != null)
                    ConsoleLog(msg, "black");
        }

        /// <summary>
        /// Logs a message to console in the given color
        /// </summary>
        /// <param name="msg">Message to be logged</param>
        /// <param name="color">Color to be displayed</param>
        public static void Log(string msg, string color)
        {
            if (ConsoleLog != null)
                    ConsoleLog(msg, color);
        }

        /// <summary>
        /// Unity Callback - Called during scene awake
        /// </summary>
        private void Awake()
        {
            // The console lives on the whole root object and survives scene loads.
            DontDestroyOnLoad(transform.root.gameObject);
            // This subscription to a static event is never removed, so a destroyed console would
            // still be called.
            ConsoleLog += OnLog;

            _thisTransform = gameObject.GetComponent<RectTransform>();

            // Found by name across the whole scene; a missing "ConsoleText" object throws here.
            _consoleText = GameObject.Find("ConsoleText").GetComponent<Text>();
            _dateText = transform.Find("DateText").GetComponent<Text>();

            _windowHeight = _thisTransform.rect.height;
            _consoleText.text = string.Empty;

            Vector2 p = _thisTransform.anchoredPosition;
            // The console starts parked one window height up, off screen.
            p.y = _windowHeight;
            _thisTransform.anchoredPosition = p;
        }

        /// <summary>
        /// Unity Callback - Called on every frame update
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.BackQuote))
            {
                if (_movement == Movement.StayUp || _movement == Movement.MoveUp)
                {
                    _movement = Movement.MoveDown;
                }
                else if (_movement == Movement.StayDown || _movement == Movement.MoveDown)
                {
                    _movement = Movement.MoveUp;
                }
            }

            if (_movement == Movement.MoveDown)
            {
                Vector2 curPos = _thisTransform.anchoredPosition;
                // The console eases toward half its height and snaps to a resting state within 0.1
                // units.
                curPos.y = Mathf.Lerp(curPos.y, _windowHeight / 2.0f, Time.deltaTime * MoveSpd);
                _thisTransform.anchoredPosition = curPos;

                if (Mathf.Abs(curPos.y - (_windowHeight / 2.0f)) < 0.1f)
                {
                    _movement = Movement.StayDown;
                }
            }
            else if (_movement == Movement.MoveUp)
            {
                Vector2 curPos = _thisTransform.anchoredPosition;
                curPos.y = Mathf.Lerp(curPos.y, _windowHeight, Time.deltaTime * MoveSpd);
                _thisTransform.anchoredPosition = curPos;

                if (Mathf.Abs(curPos.y - _windowHeight) < 0.1f)
                {
                    _movement = Movement.StayUp;
                }
            }

            _dateText.text = DateTime.Now.ToLongDateString() + " // " + DateTime.Now.ToLongTimeString();
        }

        /// <summary>
        /// Raises the log event
        /// </summary>
        /// <param name="msg">Message to be logged</param>
        /// <param name="color">Color to be displayed</param>
        public void OnLog(string msg, string color)
        {
            var sp = msg.Split('\n');
            foreach (var x in sp)
            {
                // Each line of a multi-line message gets its own timestamp and a rich-text colour
                // tag.
                _consoleText.text += "[" + DateTime.Now.ToLongTimeString() + "]" + ": <color=" + color + ">" + x + "</color>" + "\n\n";
            }
        }

        /// <summary>
        /// Console Log Callback Delegate
        /// </summary>
        public delegate void OnConsoleLog(string msg, string color);

        /// <summary>
        /// Console Log Callback
        /// </summary>
        private static event OnConsoleLog ConsoleLog;
    }
}
