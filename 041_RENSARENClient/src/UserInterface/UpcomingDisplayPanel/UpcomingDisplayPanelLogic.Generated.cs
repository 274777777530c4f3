/*
 * Builds the logic-side tree of the upcoming-display panel from the prefab path
 * "UserInterface/MetaUI/Panels/UpcomingDisplayPanel" in the given asset bundle. The constructor
 * hands the path and bundle to the base class, then CreateLogicInstances makes one root panel
 * element and four children under it: an intro tweener, an outro tweener, an icon texture and a
 * text label. Each child is registered twice, in the flat LogicElementList and in the root panel's
 * Children. The typed properties give the hand-written half of the class and the scene direct
 * access to those elements.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity;

namespace RENSAREN.Client.UserInterface.UpcomingDisplayPanel
{
    public partial class UpcomingDisplayPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel.IUpcomingDisplayPanel, Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.IValidProvider, System.IDisposable
    {
        public UpcomingDisplayPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/UpcomingDisplayPanel", source)
        {
            // Runs after the base constructor, so every element property is set before the
            // constructor returns and callers can use it.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list holds only the four children; the root panel is stored in the Panel
            // property instead.
            this.LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
            // The root gets a null parent, while each child below gets this root as parent and a
            // path under "/UpcomingDisplayPanel/".
            this.UpcomingDisplayPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/UpcomingDisplayPanel/UpcomingDisplayPanel");
            // Hands the root to the base class through Panel, so base members act on the same
            // element the typed property exposes.
            this.Panel = this.UpcomingDisplayPanel;
            // Each child is created with the root as its parent and then added to both
            // collections; leaving out either Add would leave it missing from that collection.
            IntroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.UpcomingDisplayPanel, "/UpcomingDisplayPanel/IntroTween");
            this.LogicElementList.Add(IntroTween);
            this.UpcomingDisplayPanel.Children.Add(IntroTween);
            OutroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.UpcomingDisplayPanel, "/UpcomingDisplayPanel/OutroTween");
            this.LogicElementList.Add(OutroTween);
            this.UpcomingDisplayPanel.Children.Add(OutroTween);
            UpcomingIcon = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSimpleTexture(this.UpcomingDisplayPanel, "/UpcomingDisplayPanel/UpcomingIcon");
            this.LogicElementList.Add(UpcomingIcon);
            this.UpcomingDisplayPanel.Children.Add(UpcomingIcon);
            UpcomingText = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.UpcomingDisplayPanel, "/UpcomingDisplayPanel/UpcomingText");
            this.LogicElementList.Add(UpcomingText);
            this.UpcomingDisplayPanel.Children.Add(UpcomingText);
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// The setters are private and are only called in CreateLogicInstances, so these references
        /// stay fixed once construction finishes.
        /// </summary>
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel UpcomingDisplayPanel { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroTween { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroTween { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture UpcomingIcon { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel UpcomingText { get; private set; }
    }
}
