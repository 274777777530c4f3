/*
 * Places the status message panel on a screen anchor at the bottom right and exposes that single
 * panel and anchor to the base scene. The constructors chain: the view model overload calls the
 * logic-root overload, which builds a new panel and hands it to the main constructor. That
 * constructor anchors the panel and only then does the view model overload call SetData.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessagePanel;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessageScene;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.UserInterface.PlayerStatusMessagePanel;
namespace RENSAREN.Client.UserInterface.PlayerStatusMessageScene {
	public class PlayerStatusMessageSceneLogic : ABaseUserInterfaceScene, IPlayerStatusMessageScene {
		private readonly INotificationCenterViewModel mViewModel;
		public IAnchorWrapper Anchor_PlayerStatusMessage0 { get; private set; }
		public IPlayerStatusMessagePanel PlayerStatusMessagePanel { get; private set; }
		public override IEnumerable<IUserInterfaceBase> Panels {
			get {
				yield return PlayerStatusMessagePanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors {
			get {
				yield return Anchor_PlayerStatusMessage0;
			}
		}
		/// <summary>
		/// A null asset bundle is passed to the new panel logic.
		/// </summary>
		public PlayerStatusMessageSceneLogic (ILogicRoot logicRoot): this(logicRoot, new PlayerStatusMessagePanelLogic(null)) { }
		public PlayerStatusMessageSceneLogic (ILogicRoot logicRoot, IPlayerStatusMessagePanel playerstatusmessagepanel): base(logicRoot) {
			// The anchor sits in the bottom-right corner, offset 220 units left and 126 units up.
			Anchor_PlayerStatusMessage0 = logicRoot.CreateAnchor("Anchor_PlayerStatusMessage0", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(-220f, 126f));
			PlayerStatusMessagePanel = playerstatusmessagepanel;
			logicRoot.AttachPanelToAnchor(PlayerStatusMessagePanel, Anchor_PlayerStatusMessage0);
			// Keeps the panel's x and y after attaching and sets z to 0.
			PlayerStatusMessagePanel.Position = new Vector3(PlayerStatusMessagePanel.Position.x, PlayerStatusMessagePanel.Position.y, 0f);
			InitializeLogic();
		}
		public PlayerStatusMessageSceneLogic (ILogicRoot logicRoot, INotificationCenterViewModel viewModel, IUIContext uiContext): this(logicRoot) {
			mViewModel = viewModel;
			// Runs after the panel has been anchored.
			PlayerStatusMessagePanel.SetData(viewModel, uiContext);
		}
		private void InitializeLogic () {
		}
		public override void Dispose () {
			// mViewModel is set only by the view model overload, so scenes built otherwise dispose
			// nothing here.
			if (mViewModel != null)
				mViewModel.Dispose();
			base.Dispose();
		}
	}
}
