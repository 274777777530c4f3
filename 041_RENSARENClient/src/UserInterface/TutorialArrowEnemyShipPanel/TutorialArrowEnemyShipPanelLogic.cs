using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowEnemyShipPanel
{
    /// <summary>
    ///     Class TutorialArrowEnemyShipPanelLogic.
    ///     Implements the <see cref="AParsedUserInterfaceBase" />
    ///     Implements the <see cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipPanel.ITutorialArrowEnemyShipPanel" />
    ///     Implements the <see cref="IDisposable" />
    /// </summary>
    /// <seealso cref="AParsedUserInterfaceBase" />
    /// <seealso cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipPanel.ITutorialArrowEnemyShipPanel" />
    /// <seealso cref="IDisposable" />
    public class TutorialArrowEnemyShipPanelLogic : AParsedUserInterfaceBase, ITutorialArrowEnemyShipPanel
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="TutorialArrowEnemyShipPanelLogic" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public TutorialArrowEnemyShipPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/TutorialArrowEnemyShipPanel", source)
        {
            // The base constructor has already taken the layout path and source before logic
            // instances are created.
            CreateLogicInstances();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Starts with an empty element list, since this panel has no bound child elements.
            LogicElementList = new List<ILogicElement>();

            // The root name appears twice in the path, naming a child of the same name inside the
            // loaded layout.
            TutorialArrowEnemyShipPanel = new LogicPanel(null, "/TutorialArrowEnemyShipPanel/TutorialArrowEnemyShipPanel");
            // Panel and the interface property point to the same object, keeping base-class and
            // caller access in step.
            Panel = TutorialArrowEnemyShipPanel;
        }


        /// <summary>
        ///     Initializes the logic class.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        #endregion

        #region Implementations of ITutorialArrowEnemyShipPanel

        /// <summary>
        ///     Gets or sets the tutorial arrow enemy ship panel.
        /// </summary>
        /// <value>The tutorial arrow enemy ship panel.</value>
        public ILogicPanel TutorialArrowEnemyShipPanel { get; private set; }

        #endregion
    }
}
