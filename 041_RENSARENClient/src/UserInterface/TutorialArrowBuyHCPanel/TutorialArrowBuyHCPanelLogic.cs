using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowBuyHCPanel
{
    /// <summary>
    ///     Class TutorialArrowBuyHCPanelLogic.
    ///     Implements the <see cref="AParsedUserInterfaceBase" />
    ///     Implements the <see cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCPanel.ITutorialArrowBuyHCPanel" />
    ///     Implements the <see cref="IDisposable" />
    /// </summary>
    /// <seealso cref="AParsedUserInterfaceBase" />
    /// <seealso cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCPanel.ITutorialArrowBuyHCPanel" />
    /// <seealso cref="IDisposable" />
    public class TutorialArrowBuyHCPanelLogic : AParsedUserInterfaceBase, ITutorialArrowBuyHCPanel
    {
        #region Constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="TutorialArrowBuyHCPanelLogic" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public TutorialArrowBuyHCPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TutorialArrowBuyHCPanel", source)
        {
            // Runs after the base constructor, so the layout path and asset source are already
            // known when the logic panel is created.
            CreateLogicInstances();
        }
        #endregion

        #region Methods
        /// <summary>
        ///     Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            // A fresh empty list: this panel binds no child elements besides the panel itself.
            LogicElementList = new List<ILogicElement>();

            // The path repeats the panel name twice, naming the root object and the child of that
            // name inside the loaded layout.
            TutorialArrowBuyHCPanel = new LogicPanel(null, "/TutorialArrowBuyHCPanel/TutorialArrowBuyHCPanel");
            // Panel and TutorialArrowBuyHCPanel refer to the same object, so the base class and
            // interface callers act on one panel.
            Panel = TutorialArrowBuyHCPanel;
        }
        /// <summary>
        ///     Initializes the logic class.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }
        #endregion

        #region Implementations of ITutorialArrowBuyHCPanel
        /// <summary>
        ///     Gets or sets the tutorial arrow buy hc panel.
        /// </summary>
        /// <value>The tutorial arrow buy hc panel.</value>
        public ILogicPanel TutorialArrowBuyHCPanel { get; private set; }
        #endregion
    }
}
