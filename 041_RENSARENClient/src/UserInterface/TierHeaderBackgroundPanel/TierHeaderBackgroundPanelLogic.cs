/*
 * Wraps the tier header background prefab as a root panel with two gradient sprites, a top line, a
 * bottom line and an icon texture. Each child is registered both in the element list and as a
 * child of the root panel. Apart from switching on transparency for the icon during
 * initialization, the class only builds these elements and binds no data to them.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.TierHeaderBackgroundPanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TierHeaderBackgroundPanel
{
    public class TierHeaderBackgroundPanelLogic : AParsedUserInterfaceBase, ITierHeaderBackgroundPanel
    {
        public ILogicPanel TierHeaderBackgroundPanel { get; private set; }

        public ILogicSprite GradientInner { get; private set; }

        public ILogicSprite GradientOuter { get; private set; }

        public ILogicSprite LineTop { get; private set; }

        public ILogicSprite LineBottom { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public TierHeaderBackgroundPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TierHeaderBackgroundPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // A fresh list holds only the child elements. The root panel is assigned to Panel and
            // is not listed.
            LogicElementList = new List<ILogicElement>();

            // The root has no logic parent. It becomes the base class's Panel.
            TierHeaderBackgroundPanel = new LogicPanel(null, "/TierHeaderBackgroundPanel/TierHeaderBackgroundPanel");
            Panel = TierHeaderBackgroundPanel;

            // In the prefab these nodes sit directly under the root, so each path is one level
            // below it.
            GradientInner = new LogicSprite(TierHeaderBackgroundPanel, "/TierHeaderBackgroundPanel/GradientInner");
            LogicElementList.Add(GradientInner);
            TierHeaderBackgroundPanel.Children.Add(GradientInner);

            GradientOuter = new LogicSprite(TierHeaderBackgroundPanel, "/TierHeaderBackgroundPanel/GradientOuter");
            LogicElementList.Add(GradientOuter);
            TierHeaderBackgroundPanel.Children.Add(GradientOuter);

            LineTop = new LogicSprite(TierHeaderBackgroundPanel, "/TierHeaderBackgroundPanel/LineTop");
            LogicElementList.Add(LineTop);
            TierHeaderBackgroundPanel.Children.Add(LineTop);

            LineBottom = new LogicSprite(TierHeaderBackgroundPanel, "/TierHeaderBackgroundPanel/LineBottom");
            LogicElementList.Add(LineBottom);
            TierHeaderBackgroundPanel.Children.Add(LineBottom);

            // Icon must be created here, because InitializeLogicClass sets its transparency.
            Icon = new LogicSimpleTexture(TierHeaderBackgroundPanel, "/TierHeaderBackgroundPanel/Icon");
            LogicElementList.Add(Icon);
            TierHeaderBackgroundPanel.Children.Add(Icon);
        }

        #region IUserInterfaceBase implementation

        /// <summary>
        /// Sets no colours or textures. Only the icon's transparency is changed here.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }
        #endregion
    }
}
