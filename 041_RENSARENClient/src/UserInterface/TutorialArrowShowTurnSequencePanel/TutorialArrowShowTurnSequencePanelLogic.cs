/*
 * Builds the logic side of the turn-sequence tutorial arrow panel from a resource path under the
 * CombatUI panels and an asset bundle. After the base constructor has run, it creates a single
 * root LogicPanel and registers it as the base Panel, leaving the logic element list empty.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequencePanel;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowTurnSequencePanel
{
    public class TutorialArrowShowTurnSequencePanelLogic : AParsedUserInterfaceBase, ITutorialArrowShowTurnSequencePanel
    {
        #region Properties

        public ILogicPanel TutorialArrowShowTurnSequencePanel
        {
            get; private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The path and bundle go straight to the base class; the scene logic in this program
        /// passes null as the bundle.
        /// </summary>
        public TutorialArrowShowTurnSequencePanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/CombatUI/Panels/TutorialArrowShowTurnSequencePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Replaces any earlier list with a new empty one, and nothing is added, so this panel
            // has no child logic elements.
            LogicElementList = new List<ILogicElement>();
            
            TutorialArrowShowTurnSequencePanel = new LogicPanel(null, "/TutorialArrowShowTurnSequencePanel/TutorialArrowShowTurnSequencePanel");
            Panel = TutorialArrowShowTurnSequencePanel;
        }

        protected override void InitializeLogicClass()
        {
        }

        #endregion
    }
}
