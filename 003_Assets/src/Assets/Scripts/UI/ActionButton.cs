/*
 * Holds the data for one selectable action entry: a BaseAction, a display name, a bool-returning
 * check delegate, a selection callback and an icon. The four-argument constructor sets every
 * property except Icon.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class ActionButton
    {
        public ActionButton() {}

        public ActionButton(BaseAction action, string name, Func<bool> check, Action onSelected) {
            Action = action;
            Name = name;
            Check = check;
            OnSelected = onSelected;
        }

        public BaseAction Action { get; set; }

        public string Name { get; set; }

        public Func<bool> Check { get; set; }
         
        public Action OnSelected { get; set; }

        public Sprite Icon { get; set; }
    }
}
