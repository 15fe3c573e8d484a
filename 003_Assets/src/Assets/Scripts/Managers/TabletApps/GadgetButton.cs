/*
 * A data holder for one tablet app button: id, label, icon, an enabled predicate and the delegate
 * run when the button is used.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Managers.TabletApps
{
    public class GadgetButton
    {
        public string ButtonId { get; set; }
        public string Name { get; set; }
        public Sprite Icon { get; set; }
        public Func<bool> IsEnabled { get; set; }
        public Action Action { get; set; }

        public GadgetButton()
        {

        }

        public GadgetButton(string bid, string name, Func<bool> check, Action action)
        {
            ButtonId = bid;
            Name = name;
            IsEnabled = check;
            Action = action;
        }

        /// <summary>
        /// Runs the stored delegate directly; the enabled predicate is not consulted here.
        /// </summary>
        public void DoubleClickControl()
        {
            Action.Invoke();
        }
    }
}
