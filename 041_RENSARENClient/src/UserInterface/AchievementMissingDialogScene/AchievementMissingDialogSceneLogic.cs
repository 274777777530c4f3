/*
 * Builds a dialog scene from two panels, a black screen panel and an achievement dialog panel,
 * each attached to its own anchor at the center with zero offsets. The one-argument constructor
 * makes default panel logic objects, each constructed with null, while the three-argument
 * constructor takes the panels from the caller. SetData passes the achievement data, callback and
 * context to the dialog panel only; the black screen panel gets no data here.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3;
using RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogPanel;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.AchievementMissingDialogScene
{
	public class AchievementMissingDialogSceneLogic 
		: ABaseUserInterfaceScene, IAchievementMissingDialogScene
	{
		#region ILogicStructure
		/// <summary>
		/// These back the public properties below and are set only in the constructor, which runs
		/// before any other member can read them.
		/// </summary>
		private IAnchorWrapper __Anchor_BlackScreen0;
		private IAnchorWrapper __Anchor_AchievementMissingDialog1;
		private IBlackScreenPanelL3 _BlackScreenPanelL3;
		private IAchievementMissingDialogPanel _AchievementMissingDialogPanel;
		#endregion ILogicStructure
		public IAnchorWrapper _Anchor_BlackScreen0 { get { return __Anchor_BlackScreen0; } private set { __Anchor_BlackScreen0 = value; } }
		public IAnchorWrapper _Anchor_AchievementMissingDialog1 { get { return __Anchor_AchievementMissingDialog1; } private set { __Anchor_AchievementMissingDialog1 = value; } }
		public IBlackScreenPanelL3 BlackScreenPanelL3 { get { return _BlackScreenPanelL3; } private set { _BlackScreenPanelL3 = value; } }
		public IAchievementMissingDialogPanel AchievementMissingDialogPanel { get { return _AchievementMissingDialogPanel; } private set { _AchievementMissingDialogPanel = value; } }
		#region IUserInterfaceScene
		/// <summary>
		/// Both sequences yield the black screen first and the dialog second, so a panel and its
		/// anchor sit at the same position in each. As iterators, they read the fields each time
		/// they are enumerated.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels { get { yield return BlackScreenPanelL3; yield return AchievementMissingDialogPanel; } }
		public override IEnumerable<IAnchorWrapper> Anchors { get { yield return _Anchor_BlackScreen0; yield return _Anchor_AchievementMissingDialog1; } }
		#endregion IUserInterfaceScene

		/// <summary>
		/// Chains to the main constructor with default panel logic objects, each built with a null
		/// argument.
		/// </summary>
		public AchievementMissingDialogSceneLogic( ILogicRoot logicRoot)
			: this ( logicRoot, new RENSAREN.Client.UserInterface.BlackScreenPanelL3.BlackScreenPanelL3Logic(null), new RENSAREN.Client.UserInterface.AchievementMissingDialogPanel.AchievementMissingDialogPanelLogic(null)) {}

		/// <summary>
		/// The order for each panel is: create its anchor, store the panel, attach it to that
		/// anchor, then reset its z. The black screen is attached before the dialog.
		/// </summary>
		public AchievementMissingDialogSceneLogic( ILogicRoot logicRoot, IBlackScreenPanelL3 blackscreenpanell3, IAchievementMissingDialogPanel achievementmissingdialogpanel): base ( logicRoot)
		{
			_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
			BlackScreenPanelL3 = blackscreenpanell3;
			logicRoot.AttachPanelToAnchor(BlackScreenPanelL3, _Anchor_BlackScreen0);
			// Keeps the panel's x and y and sets z to 0 after attaching, so a position of (12, 5,
			// 3) becomes (12, 5, 0).
			BlackScreenPanelL3.Position = new UnityEngine.Vector3(BlackScreenPanelL3.Position.x, BlackScreenPanelL3.Position.y, 0f);
			_Anchor_AchievementMissingDialog1 = logicRoot.CreateAnchor("_Anchor_AchievementMissingDialog1", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
			AchievementMissingDialogPanel = achievementmissingdialogpanel;
			logicRoot.AttachPanelToAnchor(AchievementMissingDialogPanel, _Anchor_AchievementMissingDialog1);
			AchievementMissingDialogPanel.Position = new UnityEngine.Vector3(AchievementMissingDialogPanel.Position.x, AchievementMissingDialogPanel.Position.y, 0f);
			// InitializeLogic has no body, so construction ends once both panels are attached.
			InitializeLogic();
		}

		private void InitializeLogic()
		{
		}

		/// <summary>
		/// Passes its arguments unchanged to the dialog panel.
		/// </summary>
		public void SetData(AchievementPresentationData achievementData, System.Action callback, IUIContext uiContext)
		{
			AchievementMissingDialogPanel.SetData(achievementData, callback, uiContext);
		}
	}
}
