/*
 * Loads the main goal description panel from an asset bundle and exposes its rate label and
 * character texture as logic elements. The constructor builds the elements, with no bindings and
 * no per-instance setup.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDescriptionPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalDescriptionPanel {
    public class MainGoalDescriptionPanelLogic: AParsedUserInterfaceBase, IMainGoalDescriptionPanel {
        public ILogicPanel MainGoalDescriptionPanel { get; private set; }
        public ILogicLabel RateText { get; private set; }
        public ILogicSimpleTexture Character { get; private set; }

        public MainGoalDescriptionPanelLogic(AssetBundle source):base("UserInterface/MetaUI/Panels/MainGoalDescriptionPanel", source){
            CreateLogicInstances();
        }

        /// <summary>
        /// The root panel has no parent and also becomes the base class's Panel. Each child is
        /// added both to LogicElementList and to the panel's Children.
        /// </summary>
        private void CreateLogicInstances(){
            LogicElementList = new List<ILogicElement>();
            
            MainGoalDescriptionPanel = new LogicPanel(null, 
                "/MainGoalDescriptionPanel/MainGoalDescriptionPanel");
            Panel = MainGoalDescriptionPanel;

            RateText = new LogicLabel(MainGoalDescriptionPanel, 
                "/MainGoalDescriptionPanel/BubbleGroup/ContentGroup/RateText");
            LogicElementList.Add(RateText);
            MainGoalDescriptionPanel.Children.Add(RateText);

            Character = new LogicSimpleTexture(MainGoalDescriptionPanel, 
                "/MainGoalDescriptionPanel/Character");
            LogicElementList.Add(Character);
            MainGoalDescriptionPanel.Children.Add(Character);

        }

        /// <summary>
        /// This panel needs nothing beyond what the constructor creates.
        /// </summary>
        protected override void InitializeLogicClass(){
        }
    }
}
