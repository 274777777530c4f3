/*
 * Declares the scene's single anchor and single panel, and exposes them to the base scene through
 * the Panels and Anchors sequences. The one-argument constructor chains into the two-argument
 * constructor with a freshly built panel, which creates the anchor, attaches the panel and stores
 * both properties. Each sequence yields one item.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel;
using RENSAREN.Client.UserInterface.UpcomingDisplayPanel;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.UpcomingDisplayScene
{
    public partial class UpcomingDisplaySceneLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.ABaseUserInterfaceScene, RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayScene.IUpcomingDisplayScene, Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceScene, System.IDisposable
    {
        /// <summary>
        /// The new panel gets a null asset bundle as its source, so a caller that needs another
        /// panel instance must use the two-argument constructor.
        /// </summary>
        public UpcomingDisplaySceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot) : this(logicRoot, new RENSAREN.Client.UserInterface.UpcomingDisplayPanel.UpcomingDisplayPanelLogic(null))
        {
        }

        public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper Anchor_UpcomingDisplay0 { get; private set; }

        public RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel.IUpcomingDisplayPanel UpcomingDisplayPanel { get; private set; }

        /// <summary>
        /// An iterator reads the property when it is enumerated, not when the getter is called, so
        /// it always yields the current panel.
        /// </summary>
        public override IEnumerable<Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase> Panels
        {
            get
            {
                yield return UpcomingDisplayPanel;
            }
        }

        /// <summary>
        /// Yields exactly one anchor, which matches the single panel attached to it in the
        /// constructor.
        /// </summary>
        public override IEnumerable<Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_UpcomingDisplay0;
            }
        } // Anchors

    } // overall class
} // namespace
