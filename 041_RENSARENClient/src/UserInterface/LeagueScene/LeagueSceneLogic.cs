/*
 * Builds the league screen from five panels placed on top-anchored anchors, after which SetData
 * wires them together. The league panel and the scrolling list share the overview flag, the list
 * is linked to the separate scroll bar and to the backdrop dragger, and both the back button and
 * the user input history route to CloseScreen. The caller must call SetData after construction.
 * Dispose releases the history entry, then the bindings, then the base scene, in that order.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeagueBackgroundDraggerPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeaguePanel;
using RENSAREN.Client.Interfaces.UserInterface.LeagueScene;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLeaguePanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollListScrollBarPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.BackButtonPanel;
using RENSAREN.Client.UserInterface.LeagueBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.LeaguePanel;
using RENSAREN.Client.UserInterface.ScrollLeaguePanel;
using RENSAREN.Client.UserInterface.ScrollListScrollBarPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueScene
{
	/// <summary>
	/// The league overview: the own player's league panel, the scrolling list of the league's
	/// tiers (or its overview) beside its scroll bar, and a back button. Picking a board in the
	/// list hides this scene while the board is shown and shows it again once the board closes.
	/// </summary>
	public class LeagueSceneLogic : ABaseUserInterfaceScene, ILeagueScene
	{
		/// <summary>
		/// Receives this scene on close; both the back button and the input history entry call it.
		/// </summary>
		private readonly Action<ILeagueScene> mCloseCallback;
		private readonly IUIContext mUiContext;
		/// <summary>
		/// Holds the back button click and is disposed together with the scene.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		// The league panel's overview checkbox writes it, the list shows overview or tiers by it.
		private readonly IObservableVariable<bool> mIsShowingOverview = new ObservableBool(true);
		/// <summary>
		/// Null until SetData registers the entry.
		/// </summary>
		private IUserHistoryEntry mUserInputAction;

		public IAnchorWrapper Anchor_LeagueBackgroundDragger0 { get; private set; }
		public IAnchorWrapper Anchor_League1 { get; private set; }
		public IAnchorWrapper Anchor_ScrollLeague2 { get; private set; }
		public IAnchorWrapper Anchor_ScrollListScrollBar3 { get; private set; }
		public IAnchorWrapper Anchor_BackButton4 { get; private set; }

		public ILeagueBackgroundDraggerPanel LeagueBackgroundDraggerPanel { get; private set; }
		public ILeaguePanel LeaguePanel { get; private set; }
		public IScrollLeaguePanel ScrollLeaguePanel { get; private set; }
		public IScrollListScrollBarPanel ScrollListScrollBarPanel { get; private set; }
		public IBackButtonPanel BackButtonPanel { get; private set; }

		/// <summary>
		/// The order here matches Anchors, so the n-th panel pairs with the n-th anchor.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return LeagueBackgroundDraggerPanel;
				yield return LeaguePanel;
				yield return ScrollLeaguePanel;
				yield return ScrollListScrollBarPanel;
				yield return BackButtonPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_LeagueBackgroundDragger0;
				yield return Anchor_League1;
				yield return Anchor_ScrollLeague2;
				yield return Anchor_ScrollListScrollBar3;
				yield return Anchor_BackButton4;
			}
		}

		/// <summary>
		/// Chains to the other constructor, which builds and places all the panels, and only
		/// afterwards stores the callback and context; nothing uses either of them before SetData.
		/// </summary>
		public LeagueSceneLogic(ILogicRoot logicRoot, Action<ILeagueScene> closeCallback, IUIContext uiContext)
			: this(logicRoot, new LeagueBackgroundDraggerPanelLogic(null), new LeaguePanelLogic(null), new ScrollLeaguePanelLogic(null), new ScrollListScrollBarPanelLogic(null), new BackButtonPanelLogic(null))
		{
			mCloseCallback = closeCallback;
			mUiContext = uiContext;
		}

		/// <summary>
		/// Panels and anchors in the same order; the list and its scroll bar are placed as in the
		/// league launcher (the bar 25 units above and to the right of the list).
		/// </summary>
		public LeagueSceneLogic(ILogicRoot logicRoot, ILeagueBackgroundDraggerPanel leaguebackgrounddraggerpanel, ILeaguePanel leaguepanel, IScrollLeaguePanel scrollleaguepanel, IScrollListScrollBarPanel scrolllistscrollbarpanel, IBackButtonPanel backbuttonpanel)
			: base(logicRoot)
		{
			// Offsets are relative to the top edge: the backdrop sits 150 down and the list 205
			// down, both 5 to the left. The league panel sits on the edge itself, and the back
			// button is 468 to the left and 35 down.
			Anchor_LeagueBackgroundDragger0 = logicRoot.CreateAnchor("Anchor_LeagueBackgroundDragger0", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-5f, -150f), null, 0f);
			LeagueBackgroundDraggerPanel = leaguebackgrounddraggerpanel;
			logicRoot.AttachPanelToAnchor(LeagueBackgroundDraggerPanel, Anchor_LeagueBackgroundDragger0);
			// After attaching, only z is reset to 0, and x and y stay where attaching left them;
			// every panel below repeats this step.
			LeagueBackgroundDraggerPanel.Position = new Vector3(LeagueBackgroundDraggerPanel.Position.x, LeagueBackgroundDraggerPanel.Position.y, 0f);
			Anchor_League1 = logicRoot.CreateAnchor("Anchor_League1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			LeaguePanel = leaguepanel;
			logicRoot.AttachPanelToAnchor(LeaguePanel, Anchor_League1);
			LeaguePanel.Position = new Vector3(LeaguePanel.Position.x, LeaguePanel.Position.y, 0f);
			Anchor_ScrollLeague2 = logicRoot.CreateAnchor("Anchor_ScrollLeague2", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-5f, -205f), null, 0f);
			ScrollLeaguePanel = scrollleaguepanel;
			logicRoot.AttachPanelToAnchor(ScrollLeaguePanel, Anchor_ScrollLeague2);
			ScrollLeaguePanel.Position = new Vector3(ScrollLeaguePanel.Position.x, ScrollLeaguePanel.Position.y, 0f);
			Anchor_ScrollListScrollBar3 = logicRoot.CreateAnchor("Anchor_ScrollListScrollBar3", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(434f, -180f), null, 0f);
			ScrollListScrollBarPanel = scrolllistscrollbarpanel;
			logicRoot.AttachPanelToAnchor(ScrollListScrollBarPanel, Anchor_ScrollListScrollBar3);
			ScrollListScrollBarPanel.Position = new Vector3(ScrollListScrollBarPanel.Position.x, ScrollListScrollBarPanel.Position.y, 0f);
			Anchor_BackButton4 = logicRoot.CreateAnchor("Anchor_BackButton4", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-468f, -35f), null, 0f);
			BackButtonPanel = backbuttonpanel;
			logicRoot.AttachPanelToAnchor(BackButtonPanel, Anchor_BackButton4);
			BackButtonPanel.Position = new Vector3(BackButtonPanel.Position.x, BackButtonPanel.Position.y, 0f);
		}

		public void SetData(ILeagueViewModel leagueViewModel, IPlayerViewModel playerViewModel, Action<ILeagueBoardViewModel, IPlayerViewModel, Action> showLeagueBoard, IClientMasterImageViewModel clientMasterImageViewModel)
		{
			LeaguePanel.SetData(leagueViewModel, playerViewModel, mIsShowingOverview, clientMasterImageViewModel);
			// Panels receive their data in the order the calls require: the scroll bar before the
			// list, which reads its ScrollBar, and the list before the backdrop, which reads its
			// DraggablePanel.
			ScrollListScrollBarPanel.SetData(mUiContext);
			// Picking a board calls HideAndExecute with a closure that opens the board and passes
			// Show as the action to run when the board closes; the player view model is captured
			// from this call.
			ScrollLeaguePanel.SetData(leagueViewModel, mIsShowingOverview, board => this.HideAndExecute(() => showLeagueBoard(board, playerViewModel, Show)), ScrollListScrollBarPanel.ScrollBar, mUiContext);
			// Drags on the backdrop scroll the list.
			LeagueBackgroundDraggerPanel.SetData(ScrollLeaguePanel.DraggablePanel);
			BackButtonPanel.SetData("LeagueScene_BackButton", mUiContext);
			// The click is added to the repository before Initialize is called on it, the order
			// SetData keeps for every binding here.
			mBindings.Click(BackButtonPanel.Button, CloseScreen);
			mBindings.Initialize();
			// The condition always returns true, so the entry can close the screen whenever the
			// history invokes it; its label is LeagueScene.Close.
			mUserInputAction = mUiContext.UserInputHistory.CreateEntry(CloseScreen, () => true, "LeagueScene.Close");
		}

		/// <summary>
		/// The scene is handed to the close callback, which hides and disposes it.
		/// </summary>
		private void CloseScreen()
		{
			mCloseCallback(this);
		}

		public override void Dispose()
		{
			// The check covers a scene disposed before SetData ran, and clearing the field makes a
			// second Dispose skip the entry.
			if (mUserInputAction != null)
			{
				mUserInputAction.Dispose();
				mUserInputAction = null;
			}
			// The bindings are released before base.Dispose, which runs last.
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
