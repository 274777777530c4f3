/*
 * Wraps the news window prefab, loaded from a fixed asset path in the given bundle, as a set of
 * typed logic elements: a loading group, a news group holding a texture, and a scaled button. The
 * constructor builds every element at once, so all properties are usable as soon as construction
 * returns. The panel holds no behaviour of its own and is driven from outside through these
 * properties.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.NewsWindowPanel;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.NewsWindowPanel
{
    public class NewsWindowPanelLogic : AParsedUserInterfaceBase , INewsWindowPanel
    {
        public ILogicPanel NewsWindowPanel { get; private set; }
        public ILogicGameObject LoadingGroup { get; private set; }
        public ILogicGameObject NewsGroup { get; private set; }
        public ILogicSimpleTexture News { get; private set; }
        public ILogicGameObject ScaleGroup { get; private set; }
        public ILogicImageButton Button { get; private set; }

        /// <summary>
        /// Passes a fixed resource path and the bundle to the base; the news scene's short
        /// constructor passes null for the bundle.
        /// </summary>
        public NewsWindowPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/NewsWindowPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element is created with the root panel as its parent and added to both
        /// LogicElementList and the panel's Children, even when its path nests deeper (News and
        /// ScaleGroup sit under NewsGroup). The nesting is expressed only in the path string.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            NewsWindowPanel =
                new LogicPanel(null,
                    "/NewsWindowPanel/NewsWindowPanel");
            // The root is stored as Panel but, unlike the other elements, is not put into
            // LogicElementList or Children.
            Panel = NewsWindowPanel;
            LoadingGroup =
                new LogicGameObject(NewsWindowPanel,
                    "/NewsWindowPanel/LoadingGroup");
            LogicElementList.Add(LoadingGroup);
            NewsWindowPanel.Children.Add(LoadingGroup);
            NewsGroup =
                new LogicGameObject(NewsWindowPanel,
                    "/NewsWindowPanel/NewsGroup");
            LogicElementList.Add(NewsGroup);
            NewsWindowPanel.Children.Add(NewsGroup);
            News =
                new LogicSimpleTexture(NewsWindowPanel,
                    "/NewsWindowPanel/NewsGroup/News");
            LogicElementList.Add(News);
            NewsWindowPanel.Children.Add(News);
            ScaleGroup =
                new LogicGameObject(NewsWindowPanel,
                    "/NewsWindowPanel/NewsGroup/ScaleGroup");
            LogicElementList.Add(ScaleGroup);
            NewsWindowPanel.Children.Add(ScaleGroup);
            Button =
                new LogicImageButton(NewsWindowPanel,
                    "/NewsWindowPanel/NewsGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            NewsWindowPanel.Children.Add(Button);
        }

        /// <summary>
        /// Nothing to set up here; the news scene sets visibility, texture, button text and click
        /// handling on this panel itself.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
