/*
 * Builds the logic for the super-skill tutorial arrow panel from its CombatUI resource path and an
 * asset bundle. The base class takes the path and bundle first; then one root LogicPanel is
 * created, stored both in its own property and in the base Panel, and the logic element list is
 * left empty.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillPanel;

namespace RENSAREN.Client.UserInterface.TutorialArrowSuperSkillPanel
{
    public class TutorialArrowSuperSkillPanelLogic : AParsedUserInterfaceBase, ITutorialArrowSuperSkillPanel
    {
        #region Properties

        public ILogicPanel TutorialArrowSuperSkillPanel
        {
            get; private set;
        }

        #endregion

        #region Constructor

        public TutorialArrowSuperSkillPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/CombatUI/Panels/TutorialArrowSuperSkillPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            
            // The first argument is null and the path repeats the panel name twice, matching the
            // pattern used by the turn-sequence arrow panel.
            TutorialArrowSuperSkillPanel = new LogicPanel(null, "/TutorialArrowSuperSkillPanel/TutorialArrowSuperSkillPanel");
            Panel = TutorialArrowSuperSkillPanel;
        }

        protected override void InitializeLogicClass()
        {
        }

        #endregion
    }
}
