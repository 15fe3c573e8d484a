/*
 * Builds the tablet home screen: one button for each app listed in its resources, each with a
 * sprite made from the app's icon texture. Pressing a button raises LoadApplication for the type
 * named in that entry.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.Common.AppResources;
using UnityEngine;

namespace Assets.Scripts.Managers.TabletApps
{
    public class TabletOperatingSystemApp : TabletApplication
    {
        private TabletOperatingSystemAppResources _appResources;

        public List<GadgetButton> Buttons { get; set; }

        public TabletOperatingSystemApp(IActionFactory af, TabletOperatingSystemAppResources res)
        {
            Buttons = new List<GadgetButton>();

            _appResources = res;

            // Null resources leave the button list empty.
            if (_appResources != null)
            {
                CreateButtons();
            }
        }

        private void CreateButtons()
        {
            foreach (var app in _appResources.Apps)
            {
                // The per-iteration copy gives each lambda its own entry; under pre-C# 5 rules the
                // foreach variable is shared.
                var tmpapp = app;
                var buttonIcon = InterLevelData.UnityGameState.Load<Texture2D>(app.Icon);
                var icon = Sprite.Create(buttonIcon, new Rect(0, 0, buttonIcon.width, buttonIcon.height), new Vector2(0.5f, 0.5f), 40);

                Buttons.Add(new GadgetButton()
                {
                    ButtonId = app.AppType, Name = app.Name, IsEnabled = () => true,
                    Icon = icon,
                    Action = () => { LoadApplication(new LoadApplicationArgs() { CurrentApplication = this, TargetApplication = Type.GetType(tmpapp.AppType)}); }
                });
            }            
        }
    }    
}
