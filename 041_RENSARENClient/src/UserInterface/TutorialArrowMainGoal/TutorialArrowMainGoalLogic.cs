/*
 * Wraps the main-goal tutorial arrow prefab, loaded from the given asset bundle at a fixed
 * resource path. CreateLogicInstances builds only the root panel, which also becomes the base
 * class's Panel. No child elements are created, so LogicElementList stays empty.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMainGoal;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.TutorialArrowMainGoal {
    public class TutorialArrowMainGoalLogic 
        : AParsedUserInterfaceBase, ITutorialArrowMainGoal
    {
        #region Elements

        public ILogicPanel TutorialArrowMainGoal {
            get; private set;
        }

        #endregion

        #region Construction
        public TutorialArrowMainGoalLogic( AssetBundle source ) : base("UserInterface/CombatUI/Panels/TutorialArrowMainGoal", source) {

            CreateLogicInstances();
        }
        #endregion


        #region Load Hierarchy

        void CreateLogicInstances() {
            LogicElementList = new List<ILogicElement>();

            // The root panel has no parent, hence null, and its path names the root object inside
            // the prefab.
            TutorialArrowMainGoal = new LogicPanel(null, "/TutorialArrowMainGoal/TutorialArrowMainGoal");
            Panel = TutorialArrowMainGoal;
        }


        protected override void InitializeLogicClass() {
        }
        #endregion
    }
}
