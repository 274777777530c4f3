/*
 * Builds the tutorial arrow scene for the super skill. The constructor creates one bottom-right
 * anchor, attaches the given panel to it and resets the panel's depth. The Panels and Anchors
 * properties then report that single panel and anchor to the base scene. The one-argument
 * constructor supplies a new panel built with a null asset bundle.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillScene;
using RENSAREN.Client.UserInterface.TutorialArrowSuperSkillPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowSuperSkillScene {
	///<summary>
	///Logic implementation of the TutorialArrowSuperSkillScene
	///</summary>
	public class TutorialArrowSuperSkillSceneLogic : ABaseUserInterfaceScene, ITutorialArrowSuperSkillScene {
		///<summary>
		///Touch anchor for the scene object
		///</summary>
		public IAnchorWrapper Anchor_TutorialArrowSuperSkill0 { get; private set; }
		///<summary>
		///Scene Object TutorialArrowSuperSkillPanel
		///</summary>
		public ITutorialArrowSuperSkillPanel TutorialArrowSuperSkillPanel { get; private set; }
		///<summary>
		///User interface panels for this scene
		///</summary>
		public override IEnumerable<IUserInterfaceBase> Panels {
			// An iterator, so the panel is read each time the sequence is enumerated, not when the
			// property is fetched.
			get {
				yield return TutorialArrowSuperSkillPanel;
			}
		}
		/// <summary>
		/// Yields the single anchor lazily, in the same way as Panels.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors {
			get {
				yield return Anchor_TutorialArrowSuperSkill0;
			}
		}
		///<summary>
		///Constructor for a logic implementation of the TutorialArrowSuperSkillScene
		///</summary>
		public TutorialArrowSuperSkillSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new TutorialArrowSuperSkillPanelLogic(null)) {
		}
		///<summary>
		///Constructor for a logic implementation of the TutorialArrowSuperSkillScene
		///</summary>
		public TutorialArrowSuperSkillSceneLogic(ILogicRoot logicRoot, ITutorialArrowSuperSkillPanel tutorialarrowsuperskillpanel) : base(logicRoot) {
			// The anchor must exist before the attach call below, which takes it as the target.
			this.Anchor_TutorialArrowSuperSkill0 = logicRoot.CreateAnchor("Anchor_TutorialArrowSuperSkill0", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(-190f, 100f), null, 0);
			this.TutorialArrowSuperSkillPanel = tutorialarrowsuperskillpanel;
			logicRoot.AttachPanelToAnchor(TutorialArrowSuperSkillPanel, Anchor_TutorialArrowSuperSkill0);
			// Keeps x and y but forces z to 0. This runs after attaching, so it overrides any
			// depth the attach left.
			TutorialArrowSuperSkillPanel.Position = new Vector3(TutorialArrowSuperSkillPanel.Position.x, TutorialArrowSuperSkillPanel.Position.y, 0);
			// Runs last, once the anchor and panel properties are both set.
			InitializeLogic();
		}
		private void InitializeLogic() {
		}
		/// <summary>
		/// Accepts the trigger element, content and context required by the scene interface, but
		/// stores none of them.
		/// </summary>
		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext) {
		}
	}
}
