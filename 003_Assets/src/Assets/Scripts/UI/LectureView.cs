/*
 * Shows a teacher lecture's text in a scrolling window and highlights it karaoke-style as the
 * lecture advances. SetSpeechText stores the action's Percentage delegate and fills the back text
 * and the mask with the cleaned lecture text. Update then polls that delegate every frame, moves
 * the scrollbar, and copies the text up to the progress point, plus the rest of the current word,
 * into the karaoke layer. Awake has to run first, because it finds the child Text components by
 * their fixed paths.
 */
using System;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    using UnityEngine;

    public class LectureView : UIElement
    {
        private Text _speechText, _speechTextKaraoke, _textMask;
        private Func<float> _getPercentage;

        private Scrollbar _scrollBarSpeechText;

        void Awake()
        {
            IsWindow = true;

            _speechText = transform.Find("SpeechText_Mask/SpeechTextPanel/LectureTextBack").GetComponent<Text>();
            _speechTextKaraoke = transform.Find("SpeechText_Mask/SpeechTextPanel/LectureTextKaraoke").GetComponent<Text>();
            _textMask = transform.Find("SpeechText_Mask/SpeechTextPanel").GetComponent<Text>();
            _scrollBarSpeechText = transform.Find("Scrollbar_SpeechText").GetComponent<Scrollbar>();
        }

        public void SetSpeechText(ExecutableAction teacherLectureAction)
        {
            _getPercentage = teacherLectureAction.Percentage;
            TeacherLectureExecutable lecture = teacherLectureAction as TeacherLectureExecutable;
            // Newlines are removed, tabs become spaces and outer spaces are trimmed, then two
            // blank lines are added before and after the text.
            _speechText.text = string.Format("\n\n {0} \n\n", lecture.Action.Text.Replace("\n", string.Empty).Replace("\t", " ").Trim(' '));
            _textMask.text = _speechText.text;
        }

        public void Update()
        {
            if (_getPercentage == null) return;
            var percentage = _getPercentage();
            // The scrollbar runs from 1 at 0% progress to 0 at 100%.
            if (_scrollBarSpeechText != null) _scrollBarSpeechText.value = 1 - percentage;
            _speechTextKaraoke.fontSize = _speechText.fontSize;
            // Worked example: a 100-character text at 0.25 gives min 25. If the next space after
            // index 25 is at 30, max is 30, so the karaoke text is the first 30 characters and
            // reaches the end of the current word. At 1.0, min equals the length, the loop is
            // skipped and nothing extra is highlighted.
            int min = (int) (_speechText.text.Length * percentage);
            int max = _speechText.text.Length;
            for (int i = min + 1; i < _speechText.text.Length; i++)
            {
                if (_speechText.text[i] == ' ')
                {
                    max = i;
                    break;
                }
            }
            string toBeHighlighted = _speechText.text.Substring(min, max - min);
            _speechTextKaraoke.text = _speechText.text.Substring(0, (int) (_speechText.text.Length * percentage)) + toBeHighlighted;
        }
    }
}
