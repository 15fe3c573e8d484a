namespace Assets.Scripts.Managers.BoardApps
{
    using System;
    using System.Collections.Generic;
    using Assets.Scripts.Managers.TabletApps;
    using Assets.Scripts.UI.Mid.Tablet;
    using ScenarioManagerLibrary;
    using ScenarioManagerLibrary.Common.AppResources;
    using ScenarioManagerLibrary.Enums;
    using UnityEngine;

    /// <summary>
    /// Operating System Application of Smart Board
    /// </summary>
    public class SmartBoardOperatingSystemApp : SmartBoardApplication
    {
        /// <summary>
        /// Resources of Board Operating System App
        /// </summary>
        private BoardOperatingSystemAppResources _appResources;

        /// <summary>
        /// Initializes a new instance of the SmartBoardOperatingSystemApp class.
        /// </summary>
        /// <param name="af">Action Factory</param>
        /// <param name="parameters">Parameters</param>
        /// <param name="res">Board Operating System Resources</param>
        public SmartBoardOperatingSystemApp(IActionFactory af, object parameters, BoardOperatingSystemAppResources res)
        {
            // The list is created even when there are no resources, so an empty desktop has an
            // empty list rather than null.
            this.Buttons = new List<GadgetButton>();
            _appResources = res;

            if (_appResources != null)
            {
                this.CreateButtons();
            }
        }

        /// <summary>
        /// Gets or sets Buttons of Operating System
        /// </summary>
        public List<GadgetButton> Buttons { get; set; }

       
        private void CreateButtons()
        {
            // One desktop button is made per app entry in the resources.
            _appResources.Apps.ForEach(icon =>
                {
                    // The icon texture is loaded by name; a missing texture makes the line below
                    // throw.
                    Texture2D icn = InterLevelData.UnityGameState.Load<Texture2D>(icon.Icon);
                    // The sprite covers the whole texture, with its pivot at the centre, at 40
                    // pixels per unit.
                    Sprite img = Sprite.Create(icn, new Rect(0, 0, icn.width, icn.height), new Vector2(0.5f, 0.5f), 40);

                    this.Buttons.Add(new GadgetButton
                    {
                        ButtonId = icon.AppType,
                        Name = icon.Name,
                        IsEnabled = () => true,
                        Icon = img,
                        Action = () => this.LoadApplication(new LoadApplicationArgs() { CurrentApplication = this, TargetApplication = Type.GetType(icon.AppType) })
                    });
                });
        }
    }
}
