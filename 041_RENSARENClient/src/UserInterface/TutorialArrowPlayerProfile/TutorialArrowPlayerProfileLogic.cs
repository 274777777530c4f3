/*
 * Wraps the tutorial arrow player-profile prefab in the same shape as the plain tutorial arrow
 * panel. The base class gets the CombatUI panel path and the asset bundle, and the constructor
 * builds a single LogicPanel for the root object.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPlayerProfile;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.TutorialArrowPlayerProfile
{
    public class TutorialArrowPlayerProfileLogic : AParsedUserInterfaceBase, ITutorialArrowPlayerProfile
    {
        private ILogicPanel tutorialArrowPlayerProfile;
        public ILogicPanel TutorialArrowPlayerProfile
        {
            get{ return this.tutorialArrowPlayerProfile; }
            private set{ this.tutorialArrowPlayerProfile = value; }
        }

        public TutorialArrowPlayerProfileLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/TutorialArrowPlayerProfile", source)
        {
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Starts LogicElementList as a new, empty list and adds nothing to it. The panel path
        /// repeats the object name twice, and the LogicPanel created from it becomes both the typed
        /// property and the base Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            this.TutorialArrowPlayerProfile = new LogicPanel(null, "/TutorialArrowPlayerProfile/TutorialArrowPlayerProfile");
            this.Panel = TutorialArrowPlayerProfile;
        }

        /// <summary>
        /// Empty override, so this class adds no setup of its own to the base initialization step.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
