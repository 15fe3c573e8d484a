/*
 * A data holder with the same id, label, icon, enabled predicate and action as GadgetButton, but
 * with no method to run the action.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Managers.TabletApps
{
    public class TabletButton
    {
        public string ButtonId { get; set; }
        public string Name { get; set; }
        public Sprite Icon { get; set; }
        public Func<bool> IsEnabled { get; set; }
        public Action Action { get; set; }

        public TabletButton()
        {

        }

        public TabletButton(string bid, string name, Func<bool> check, Action action)
        {
            ButtonId = bid;
            Name = name;
            IsEnabled = check;
            Action = action;
        }
    }
}
