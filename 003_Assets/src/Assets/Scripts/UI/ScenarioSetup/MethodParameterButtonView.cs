/*
 * Shows one lesson-method option as a button that grows to fit its text when opened and shrinks
 * back when closed. Init must run first, because it finds the child Image, Text, buttons and
 * LayoutElement and stores the FlowEntryLesson whose action the setters write into. Click
 * listeners are wired and the collapsed height is recorded only for the MethodDetail type.
 * Toggling IsDetailsOpen switches LayoutElement.preferredHeight between that height and the text's
 * preferred height plus padding. Presses on the image are passed on through ImageButtonPressed.
 */
using System;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ScenarioSetup
{
    public class MethodParameterButtonView : MonoBehaviour
    {
        private float _textPadding = 10f;
        public UnityEngine.UI.Image BackgroundImage { get; set; }
        public MethodDetailType DetailType;
        public GameObject imageRequiredButton;
        private Text _contenText = null;
        private Button _seeMoreButton;
        private LayoutElement _layoutElement = null;
        private FlowEntryLesson _flowEntryLesson;
        private float _defaultHeight = 0f;
        private float _currentHeight = 0f;
        private bool _isDetailsOpen = false;
        private bool _isSeeMoreButtonDisabled = false;
        private UnityEngine.UI.Button _imageButton;
        private Button _button;


        public event Action<MethodParameterButtonView> ImageButtonPressed;

        public bool IsDetailsOpen
        {
            get => _isDetailsOpen;
            set
            {
                // The stored height changes only when the state actually flips, so setting the
                // same value again keeps the current height.
                if (_isDetailsOpen && !value)
                {
                    _currentHeight = _defaultHeight;
                }
                else if (!_isDetailsOpen && value)
                {
                    // For example, text with a preferred height of 80 opens to 90 with the 10
                    // padding.
                    _currentHeight = _contenText.preferredHeight + _textPadding;
                }
                _isDetailsOpen = value;
                // This is applied even when the value did not change, so the layout is set to the
                // stored height again.
                _layoutElement.preferredHeight = _currentHeight;
            }
        }
        
        public string ContentText
        {
            get => _contenText.text;
            set => _contenText.text = value;
        }

        public bool IsSeeMoreButtonDisabled
        {
            get => _isSeeMoreButtonDisabled;
            set
            {
                _isSeeMoreButtonDisabled = value;
                // For other detail types the flag is still stored, but the see-more button is left
                // as it is.
                if (DetailType == MethodDetailType.MethodDetail)
                {
                    _seeMoreButton.gameObject.SetActive(!_isSeeMoreButtonDisabled);
                }
            }
        }

        public FlowEntryLesson FlowEntryLesson
        {
            get => _flowEntryLesson;
            set => _flowEntryLesson = value;
        }

        /// <summary>
        /// Collapsing on disable means the view comes back at its default height when it is shown
        /// again.
        /// </summary>
        public void OnDisable()
        {
            if (_isDetailsOpen)
            {
                IsDetailsOpen = false;
            }
        }

        /// <summary>
        /// The background image is shown and see-more is hidden for every type. The image name is
        /// written into the action only when the type matches one of the two image actions.
        /// </summary>
        public void SetImageParameter(Type type, string imageName)
        {
            BackgroundImage.gameObject.SetActive(true);
            IsSeeMoreButtonDisabled = true;
            if (type == typeof(TeacherShowImageOnBoard))
            {
                SetShowImageOnBoard(imageName);
            }
            else if (type == typeof(TeacherSendImage))
            {
                SetSendImage(imageName);
            }
        }

        private void SetSendImage(string name)
        {
            (_flowEntryLesson.BaseAction as TeacherSendImage).ImageName = name;
        }

        private void SetShowImageOnBoard(string name)
        {
            (_flowEntryLesson.BaseAction as TeacherShowImageOnBoard).ImageName = name;
        }

        /// <summary>
        /// The action always gets the raw content, even when it is empty. Only non-empty content
        /// updates the shown text, with tabs and CRLF pairs removed, so "a\r\nb" is shown as "ab".
        /// </summary>
        public void SetContentLesson(string content)
        {
            _flowEntryLesson.BaseAction.Text = content;
            if (!string.IsNullOrEmpty(content))
            {
                ContentText = content.Replace("\t", string.Empty).Replace("\r\n", string.Empty);
            }
        }

        public void Init(FlowEntryLesson flowEntryLesson)
        {
            // This expects a direct child named "Image" that carries both an Image and a Button.
            BackgroundImage = transform.Find("Image").GetComponent<Image>();
            BackgroundImage.gameObject.SetActive(false);
            
            _contenText = GetComponentInChildren<Text>();
            _layoutElement = GetComponent<LayoutElement>();
            // The see-more button is searched for under the Text object, not under the root.
            _seeMoreButton = _contenText.GetComponentInChildren<UnityEngine.UI.Button>();
            _imageButton = BackgroundImage.GetComponent<Button>();
            _flowEntryLesson = flowEntryLesson;
            _button = transform.GetComponent<Button>();

            if (DetailType == MethodDetailType.MethodDetail)
            {
                // The collapsed height is read here, before any expansion, and closing the details
                // restores it.
                _defaultHeight = _layoutElement.preferredHeight;
                _button.onClick.AddListener(OnSeeMoreButtonPressed);
                _seeMoreButton.onClick.AddListener(OnSeeMoreButtonPressed);
                _imageButton.onClick.AddListener(OnImageButtonPressed);
                _imageButton.enabled = DetailType == MethodDetailType.MethodDetail;
            }
            _isDetailsOpen = false;
            // The action is read as a TeacherLecture. The image-required marker is switched on
            // when at least one requirement is listed, and nothing here switches it off.
            List<LectureImageRequirement> imageRequirements = (_flowEntryLesson.BaseAction as TeacherLecture).ImageRequirements;
            if (imageRequirements != null && imageRequirements.Count > 0)
            {
                imageRequiredButton.SetActive(true);
            }
        }

        /// <summary>
        /// _button is the Button on this same object, so this reparents the whole view and resets
        /// its scale to 1. Init must have run first, and each call adds one more click listener.
        /// </summary>
        public void InitializeButton(Transform parenTransform, ActionButton actionButton)
        {
            _button.transform.SetParent(parenTransform);
            _button.transform.localScale = Vector3.one;
            _button.onClick.AddListener(()=>ButtonPressed(actionButton));
        }

        private void ButtonPressed(ActionButton actionButton)
        {
            actionButton.OnSelected.Invoke();
        }

        private void OnImageButtonPressed()
        {
            // The event is raised only when it has subscribers.
            if (ImageButtonPressed != null)
            {
                ImageButtonPressed(this);
            }
        }
        
        private void OnSeeMoreButtonPressed()
        {
            IsDetailsOpen = !IsDetailsOpen;
        }
    }
}
