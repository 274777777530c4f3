using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUltiSkillPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowUltiSkillPanel {
	///<summary>
	///Logic implementation of the TutorialArrowUltiSkillPanel
	///</summary>
	public class TutorialArrowUltiSkillPanelLogic : AParsedUserInterfaceBase, ITutorialArrowUltiSkillPanel {
		///<summary>
		///Panel from the Logic Root Element: TutorialArrowUltiSkillPanel
		///</summary>
		public ILogicPanel TutorialArrowUltiSkillPanel { get; private set; }
		///<summary>
		///Constructor for a logic implementation of the TutorialArrowUltiSkillPanel
		///</summary>
		public TutorialArrowUltiSkillPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/TutorialArrowUltiSkillPanel", source) {
			// Must run in the constructor so Panel is set before anything in the base class or the
			// scene uses it.
			CreateLogicInstances();
		}
		private void CreateLogicInstances() {
			// An empty, non-null list, because this panel has no child logic elements besides the
			// root panel.
			LogicElementList = new List<ILogicElement>();
			// The path repeats the root name because the element sits under a root of the same
			// name in the asset.
			TutorialArrowUltiSkillPanel = new LogicPanel(null, "/TutorialArrowUltiSkillPanel/TutorialArrowUltiSkillPanel");
			// Exposes the root panel through the base class's Panel member.
			Panel = TutorialArrowUltiSkillPanel;
		}
		protected override void InitializeLogicClass() {
		}
	}
}
