using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUltiSkillPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUltiSkillScene;
using RENSAREN.Client.UserInterface.TutorialArrowUltiSkillPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowUltiSkillScene {
	///<summary>
	///Logic implementation of the TutorialArrowUltiSkillScene
	///</summary>
	public class TutorialArrowUltiSkillSceneLogic : ABaseUserInterfaceScene, ITutorialArrowUltiSkillScene {
		///<summary>
		///Touch anchor for the scene object
		///</summary>
		public IAnchorWrapper Anchor_TutorialArrowSuperSkill0 { get; private set; }
		///<summary>
		///Scene Object TutorialArrowUltiSkillPanel
		///</summary>
		public ITutorialArrowUltiSkillPanel TutorialArrowUltiSkillPanel { get; private set; }
		///<summary>
		///User interface panels for this scene
		///</summary>
		public override IEnumerable<IUserInterfaceBase> Panels {
			get {
				// Lazy, so each enumeration yields the panel currently stored; always exactly one.
				yield return TutorialArrowUltiSkillPanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors {
			get {
				// The single anchor that the panel was attached to in the constructor.
				yield return Anchor_TutorialArrowSuperSkill0;
			}
		}
		///<summary>
		///Constructor for a logic implementation of the TutorialArrowUltiSkillScene
		///</summary>
		public TutorialArrowUltiSkillSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new TutorialArrowUltiSkillPanelLogic(null)) {
		}
		///<summary>
		///Constructor for a logic implementation of the TutorialArrowUltiSkillScene
		///</summary>
		public TutorialArrowUltiSkillSceneLogic(ILogicRoot logicRoot, ITutorialArrowUltiSkillPanel tutorialarrowultiskillpanel) : base(logicRoot) {
			// Same anchor name as the super skill scene, but the offset differs: -118 horizontally
			// and 195 vertically from the bottom-right side, so the ultimate skill arrow is placed
			// apart from the super skill arrow.
			this.Anchor_TutorialArrowSuperSkill0 = logicRoot.CreateAnchor("Anchor_TutorialArrowSuperSkill0", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(-118f, 195f), null, 0);
			this.TutorialArrowUltiSkillPanel = tutorialarrowultiskillpanel;
			logicRoot.AttachPanelToAnchor(TutorialArrowUltiSkillPanel, Anchor_TutorialArrowSuperSkill0);
			// Keeps the x and y after attaching and sets only z to 0, as the super skill scene
			// does.
			TutorialArrowUltiSkillPanel.Position = new Vector3(TutorialArrowUltiSkillPanel.Position.x, TutorialArrowUltiSkillPanel.Position.y, 0);
			InitializeLogic();
		}
		private void InitializeLogic() {
		}
		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext) {
		}
	}
}
