/*
 * Builds the league launcher screen from five panels, each attached to its own anchor created
 * through the logic root, and links them once SetData supplies the league, the challenge
 * controller and the UI context. The constructor only lays out anchors and panels. SetData must
 * run afterwards before the panels hold data: it gives the backdrop, the dialog and back input a
 * shared close callback, hands the dialog this scene's add and remove-and-dispose panel methods,
 * and connects the backdrop dragger, the scrolling list and the scroll bar. Dispose releases the
 * back-input entry before the base scene is disposed.
 */
namespace RENSAREN.Client.UserInterface.LeagueLauncherScene
{
	using System.Collections.Generic;
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.Interfaces.Wrapper;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherScene;
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
	using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherBackgroundDraggerPanel;
	using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherDialogPanel;
	using RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherPanel;
	using RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel;
	using RENSAREN.Client.UserInterface.BlackScreenPanel;
	using RENSAREN.Client.UserInterface.LeagueLauncherBackgroundDraggerPanel;
	using RENSAREN.Client.UserInterface.LeagueLauncherDialogPanel;
	using RENSAREN.Client.UserInterface.ScrollLeagueLauncherPanel;
	using RENSAREN.Client.UserInterface.ScrollLeagueLauncherScrollBarPanel;
	using Dalvevio.Unity.NGUI.Internal;
	using System;
	using Dalvevio.Core.Compatibility.Promises;
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
	using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
	using UnityEngine;

	/// <summary>
	/// Class for user interface LeagueLauncherScene.
	/// </summary>
	public class LeagueLauncherSceneLogic : ABaseUserInterfaceScene, ILeagueLauncherScene
	{
		#region Member Variables
		/// <summary>
		/// History entry created by SetData. It stays null until SetData runs and is set back to
		/// null by Dispose, so Dispose disposes it only once.
		/// </summary>
		private IUserHistoryEntry mUserInputAction;
		/// <summary>
		/// The digit ending each anchor name is its place in the attach order used by the
		/// constructor and in the order Anchors yields.
		/// </summary>
		private IAnchorWrapper mAnchorBlackScreen0;
		private IAnchorWrapper mAnchorLeagueLauncherBackgroundDragger1;
		private IAnchorWrapper mAnchorLeagueLauncherDialog2;
		private IAnchorWrapper mAnchorScrollLeagueLauncher3;
		private IAnchorWrapper mAnchorScrollLeagueLauncherScrollBar4;
		private IBlackScreenPanel mBlackScreenPanel;
		private ILeagueLauncherBackgroundDraggerPanel mLeagueLauncherBackgroundDraggerPanel;
		private ILeagueLauncherDialogPanel mLeagueLauncherDialogPanel;
		private IScrollLeagueLauncherPanel mScrollLeagueLauncherPanel;
		private IScrollLeagueLauncherScrollBarPanel mScrollLeagueLauncherScrollBarPanel;
		#endregion

		#region Member Properties
		public IAnchorWrapper Anchor_BlackScreen0 { get { return mAnchorBlackScreen0; } private set { mAnchorBlackScreen0 = value; } }
		public IAnchorWrapper Anchor_LeagueLauncherBackgroundDragger1 { get { return mAnchorLeagueLauncherBackgroundDragger1; } private set { mAnchorLeagueLauncherBackgroundDragger1 = value; } }
		public IAnchorWrapper Anchor_LeagueLauncherDialog2 { get { return mAnchorLeagueLauncherDialog2; } private set { mAnchorLeagueLauncherDialog2 = value; } }
		public IAnchorWrapper Anchor_ScrollLeagueLauncher3 { get { return mAnchorScrollLeagueLauncher3; } private set { mAnchorScrollLeagueLauncher3 = value; } }
		public IAnchorWrapper Anchor_ScrollLeagueLauncherScrollBar4 { get { return mAnchorScrollLeagueLauncherScrollBar4; } private set { mAnchorScrollLeagueLauncherScrollBar4 = value; } }
		public IBlackScreenPanel BlackScreenPanel { get { return mBlackScreenPanel; } private set { mBlackScreenPanel = value; } }
		public ILeagueLauncherBackgroundDraggerPanel LeagueLauncherBackgroundDraggerPanel { get { return mLeagueLauncherBackgroundDraggerPanel; } private set { mLeagueLauncherBackgroundDraggerPanel = value; } }
		public ILeagueLauncherDialogPanel LeagueLauncherDialogPanel { get { return mLeagueLauncherDialogPanel; } private set { mLeagueLauncherDialogPanel = value; } }
		public IScrollLeagueLauncherPanel ScrollLeagueLauncherPanel { get { return mScrollLeagueLauncherPanel; } private set { mScrollLeagueLauncherPanel = value; } }
		public IScrollLeagueLauncherScrollBarPanel ScrollLeagueLauncherScrollBarPanel { get { return mScrollLeagueLauncherScrollBarPanel; } private set { mScrollLeagueLauncherScrollBarPanel = value; } }
		/// <summary>
		/// Panels and Anchors yield in the same order, so the nth panel here is the one attached to
		/// the nth anchor. Both are iterators, so each enumeration reads the current property
		/// values rather than a stored list.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels { get { yield return BlackScreenPanel; yield return LeagueLauncherBackgroundDraggerPanel; yield return LeagueLauncherDialogPanel; yield return ScrollLeagueLauncherPanel; yield return ScrollLeagueLauncherScrollBarPanel; } }
		public override IEnumerable<IAnchorWrapper> Anchors { get { yield return Anchor_BlackScreen0; yield return Anchor_LeagueLauncherBackgroundDragger1; yield return Anchor_LeagueLauncherDialog2; yield return Anchor_ScrollLeagueLauncher3; yield return Anchor_ScrollLeagueLauncherScrollBar4; } }
		#endregion

		/// <summary>
		/// Creates each panel from its concrete logic class, passing null to each. The second
		/// constructor takes the panels through their interfaces, so any implementations can be
		/// passed in its place.
		/// </summary>
		public LeagueLauncherSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new BlackScreenPanelLogic(null), new LeagueLauncherBackgroundDraggerPanelLogic(null), new LeagueLauncherDialogPanelLogic(null), new ScrollLeagueLauncherPanelLogic(null), new ScrollLeagueLauncherScrollBarPanelLogic(null))
		{
		}

		/// <summary>
		/// Each panel goes through the same three steps in turn: create its anchor, store the
		/// panel, then attach it. Its depth is then set after that.
		/// </summary>
		public LeagueLauncherSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, ILeagueLauncherBackgroundDraggerPanel leaguelauncherbackgrounddraggerpanel, ILeagueLauncherDialogPanel leaguelauncherdialogpanel, IScrollLeagueLauncherPanel scrollleaguelauncherpanel, IScrollLeagueLauncherScrollBarPanel scrollleaguelauncherscrollbarpanel) : base(logicRoot)
		{
			// Only the side and the second vector differ between anchors. The black screen uses
			// Center with both vectors zero. The others use Top: the dragger gets (-5, -150) and
			// the list (-5, -205), 55 units further down in y. The scroll bar gets (434, -180).
			Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
			// Position is read after the attach, so x and y keep whatever the panel holds at that
			// point, and only z is forced to 0. The same pattern repeats for every panel below.
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);
			Anchor_LeagueLauncherBackgroundDragger1 = logicRoot.CreateAnchor("Anchor_LeagueLauncherBackgroundDragger1", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(-5, -150), null, 0);
			LeagueLauncherBackgroundDraggerPanel = leaguelauncherbackgrounddraggerpanel;
			logicRoot.AttachPanelToAnchor(LeagueLauncherBackgroundDraggerPanel, Anchor_LeagueLauncherBackgroundDragger1);
			LeagueLauncherBackgroundDraggerPanel.Position = new Vector3(LeagueLauncherBackgroundDraggerPanel.Position.x, LeagueLauncherBackgroundDraggerPanel.Position.y, 0);
			Anchor_LeagueLauncherDialog2 = logicRoot.CreateAnchor("Anchor_LeagueLauncherDialog2", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			LeagueLauncherDialogPanel = leaguelauncherdialogpanel;
			logicRoot.AttachPanelToAnchor(LeagueLauncherDialogPanel, Anchor_LeagueLauncherDialog2);
			LeagueLauncherDialogPanel.Position = new Vector3(LeagueLauncherDialogPanel.Position.x, LeagueLauncherDialogPanel.Position.y, 0);
			Anchor_ScrollLeagueLauncher3 = logicRoot.CreateAnchor("Anchor_ScrollLeagueLauncher3", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(-5, -205), null, 0);
			ScrollLeagueLauncherPanel = scrollleaguelauncherpanel;
			logicRoot.AttachPanelToAnchor(ScrollLeagueLauncherPanel, Anchor_ScrollLeagueLauncher3);
			ScrollLeagueLauncherPanel.Position = new Vector3(ScrollLeagueLauncherPanel.Position.x, ScrollLeagueLauncherPanel.Position.y, 0);
			Anchor_ScrollLeagueLauncherScrollBar4 = logicRoot.CreateAnchor("Anchor_ScrollLeagueLauncherScrollBar4", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(434, -180), null, 0);
			ScrollLeagueLauncherScrollBarPanel = scrollleaguelauncherscrollbarpanel;
			logicRoot.AttachPanelToAnchor(ScrollLeagueLauncherScrollBarPanel, Anchor_ScrollLeagueLauncherScrollBar4);
			ScrollLeagueLauncherScrollBarPanel.Position = new Vector3(ScrollLeagueLauncherScrollBarPanel.Position.x, ScrollLeagueLauncherScrollBarPanel.Position.y, 0);
			// Runs last, once every panel is stored and attached.
			InitializeLogic();
		}

		/// <summary>
		/// Initialize the logic for all user interface interactions.
		/// </summary>
		private void InitializeLogic()
		{
		}

		public override void Dispose()
		{
			// Disposing the entry first removes the back-input close hook before the base scene is
			// torn down.
			if (mUserInputAction != null)
			{
				mUserInputAction.Dispose();
				mUserInputAction = null;
			}
			// The entry is released before the base class disposes the scene.
			base.Dispose();
		}

		/// <summary>
		/// Hands the league and the launcher's callbacks to the panels. The dialog's cancel, a click
		/// on the backdrop and back input all close the screen; back input only while no outgoing
		/// challenge request is pending. Panels the dialog shows at runtime join this scene.
		/// </summary>
		public void SetData(ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, IChallengeController challengeController, string entityId, IPlayerViewModel playerViewModel, IUIContext uiContext)
		{
			// A click on the backdrop calls the same CloseScreen as the dialog's cancel and back
			// input.
			BlackScreenPanel.SetData(CloseScreen);
			// AddPanel and RemoveAndDisposePanel come from the base scene. Passing them lets the
			// dialog change the scene's panel set after construction.
			LeagueLauncherDialogPanel.SetData(leagueViewModel, showLoadout, CloseScreen, AddPanel, playerViewModel, RemoveAndDisposePanel, uiContext);
			// Drags on the backdrop scroll the list, which follows the scroll bar panel's bar.
			LeagueLauncherBackgroundDraggerPanel.SetData(ScrollLeagueLauncherPanel.DraggablePanel, uiContext);
			// Must run before the list's SetData below, because that call reads this panel's
			// ScrollBar.
			ScrollLeagueLauncherScrollBarPanel.SetData(uiContext);
			// The list gets the league, the challenge controller and the entity id, plus the bar
			// to follow.
			ScrollLeagueLauncherPanel.SetData(leagueViewModel, ScrollLeagueLauncherScrollBarPanel.ScrollBar, challengeController, entityId, uiContext);
			// The lambda reads challengeController.OutgoingRequest.Value each time back input
			// arrives, not once at SetData. A request that starts or ends later therefore changes
			// whether back input closes the screen. Calling SetData again replaces this field
			// without disposing the earlier entry.
			mUserInputAction = uiContext.UserInputHistory.CreateEntry(CloseScreen, () => challengeController.OutgoingRequest.Value == null, "LeagueLauncher.Close");
		}

		/// <summary>
		/// The single close path for all three triggers, so any change here affects the backdrop,
		/// the dialog cancel and back input alike.
		/// </summary>
		private void CloseScreen()
		{
			Hide();
		}
	}
}
