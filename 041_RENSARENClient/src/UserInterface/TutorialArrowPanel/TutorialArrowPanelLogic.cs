/*
 * Wraps the tutorial arrow panel prefab. The base class receives the resource path under
 * UserInterface/CombatUI/Panels together with the asset bundle, and the constructor then builds
 * one LogicPanel and makes it the base Panel.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.TutorialArrowPanel
{
    public class TutorialArrowPanelLogic : AParsedUserInterfaceBase, ITutorialArrowPanel
    {
        private ILogicPanel tutorialArrowPanel;
        public ILogicPanel TutorialArrowPanel
        {
            get{ return this.tutorialArrowPanel; }
            private set{ this.tutorialArrowPanel = value; }
        }

        public TutorialArrowPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/TutorialArrowPanel", source)
        {
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Sets LogicElementList to a new, empty list and adds nothing to it here. The LogicPanel
        /// is created with a null first argument and the hierarchy path, and is assigned to both
        /// TutorialArrowPanel and Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            this.TutorialArrowPanel = new LogicPanel(null, "/TutorialArrowPanel/TutorialArrowPanel");
            this.Panel = TutorialArrowPanel;
        }

        protected override void InitializeLogicClass()
        {
        }
    }
}
