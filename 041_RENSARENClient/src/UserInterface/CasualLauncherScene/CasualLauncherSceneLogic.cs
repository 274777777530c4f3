/*
 * Builds the casual launcher scene. The constructor creates five anchors, attaches one panel to
 * each and sets each panel's z position to zero. Panels and Anchors then expose them in that same
 * order. SetData must be called after construction: it stores the services, hands each panel its
 * data and registers a back-input history entry that hides the scene. Dispose releases that entry
 * and the binding repository before the base scene's own disposal runs.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherBackgroundDraggerPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollCasualLauncherPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.CasualLauncherDialogPanel;
using RENSAREN.Client.UserInterface.LeagueLauncherBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.ScrollCasualLauncherPanel;
using RENSAREN.Client.UserInterface.ScrollLeagueLauncherScrollBarPanel;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
namespace RENSAREN.Client.UserInterface.CasualLauncherScene
{
	public class CasualLauncherSceneLogic : ABaseUserInterfaceScene, ICasualLauncherScene
	{
		public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
		public IAnchorWrapper Anchor_LeagueLauncherBackgroundDragger1 { get; private set; }
		public IAnchorWrapper Anchor_LeagueLauncherDialog2 { get; private set; }
		public IAnchorWrapper Anchor_ScrollCasualLauncher3 { get; private set; }
		public IAnchorWrapper Anchor_ScrollLeagueLauncherScrollBar4 { get; private set; }
		public IBlackScreenPanel BlackScreenPanel { get; private set; }
		public ILeagueLauncherBackgroundDraggerPanel LeagueLauncherBackgroundDraggerPanel { get; private set; }
		public ICasualLauncherDialogPanel CasualLauncherDialogPanel { get; private set; }
		public IScrollCasualLauncherPanel ScrollCasualLauncherPanel { get; private set; }
		public IScrollLeagueLauncherScrollBarPanel ScrollLeagueLauncherScrollBarPanel { get; private set; }
		
		/// <summary>
		/// Yields the panels in the same order as Anchors, so entries at the same index belong
		/// together. For example, CasualLauncherDialogPanel pairs with
		/// Anchor_LeagueLauncherDialog2.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return BlackScreenPanel;
				yield return LeagueLauncherBackgroundDraggerPanel;
				yield return CasualLauncherDialogPanel;
				yield return ScrollCasualLauncherPanel;
				yield return ScrollLeagueLauncherScrollBarPanel;
			}
		}
		
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_BlackScreen0;
				yield return Anchor_LeagueLauncherBackgroundDragger1;
				yield return Anchor_LeagueLauncherDialog2;
				yield return Anchor_ScrollCasualLauncher3;
				yield return Anchor_ScrollLeagueLauncherScrollBar4;
			}
		}
		
		/// <summary>
		/// Convenience constructor that builds default logic instances for all five panels, each
		/// with a null argument, and delegates to the full constructor. The full constructor lets
		/// callers pass their own panel implementations.
		/// </summary>
		public CasualLauncherSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot,
				new BlackScreenPanelLogic(null),
				new LeagueLauncherBackgroundDraggerPanelLogic(null),
				new CasualLauncherDialogPanelLogic(null),
				new ScrollCasualLauncherPanelLogic(null),
				new ScrollLeagueLauncherScrollBarPanelLogic(null))
		{
		}
		
		/// <summary>
		/// Initialized at the end of SetData and disposed in Dispose, so it lives only as long as
		/// the scene.
		/// </summary>
		readonly BindingRepository mBindings = new BindingRepository();
		
		/// <summary>
		/// Each block follows the same order: create the anchor, store the panel, attach it to that
		/// anchor, then reset its depth. Position is read after attaching, so the reset works on
		/// the position the panel has once it is anchored.
		/// </summary>
		public CasualLauncherSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, ILeagueLauncherBackgroundDraggerPanel leaguelauncherbackgrounddraggerpanel, ICasualLauncherDialogPanel casuallauncherdialogpanel, IScrollCasualLauncherPanel scrollcasuallauncherpanel, IScrollLeagueLauncherScrollBarPanel scrollleaguelauncherscrollbarpanel)
			:base(logicRoot)
		{
			// Only this anchor uses the center side. The other four use the top side.
			Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
			// Only z is rewritten. x and y keep the values the panel has after attaching, so all
			// five panels share the z = 0 plane.
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f);
			
			// This anchor and the scroll panel's anchor differ only in their last vector: (-5,
			// -150) here versus (-5, -165).
			Anchor_LeagueLauncherBackgroundDragger1 = logicRoot.CreateAnchor("Anchor_LeagueLauncherBackgroundDragger1", UIAnchor.Side.Top, new Vector2(0f,0f), new Vector2(-5f,-150f), null, 0f);
			LeagueLauncherBackgroundDraggerPanel = leaguelauncherbackgrounddraggerpanel;
			logicRoot.AttachPanelToAnchor(LeagueLauncherBackgroundDraggerPanel, Anchor_LeagueLauncherBackgroundDragger1);
			LeagueLauncherBackgroundDraggerPanel.Position = new Vector3(LeagueLauncherBackgroundDraggerPanel.Position.x, LeagueLauncherBackgroundDraggerPanel.Position.y, 0f);
			
			Anchor_LeagueLauncherDialog2 = logicRoot.CreateAnchor("Anchor_LeagueLauncherDialog2", UIAnchor.Side.Top, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			CasualLauncherDialogPanel = casuallauncherdialogpanel;
			logicRoot.AttachPanelToAnchor(CasualLauncherDialogPanel, Anchor_LeagueLauncherDialog2);
			CasualLauncherDialogPanel.Position = new Vector3(CasualLauncherDialogPanel.Position.x, CasualLauncherDialogPanel.Position.y, 0f);
			
			Anchor_ScrollCasualLauncher3 = logicRoot.CreateAnchor("Anchor_ScrollCasualLauncher3", UIAnchor.Side.Top, new Vector2(0f,0f), new Vector2(-5f,-165f), null, 0f);
			ScrollCasualLauncherPanel = scrollcasuallauncherpanel;
			logicRoot.AttachPanelToAnchor(ScrollCasualLauncherPanel, Anchor_ScrollCasualLauncher3);
			ScrollCasualLauncherPanel.Position = new Vector3(ScrollCasualLauncherPanel.Position.x, ScrollCasualLauncherPanel.Position.y, 0f);
			
			// The scroll bar anchor's last vector is (434, -180), which places it apart from the
			// other top-anchored panels.
			Anchor_ScrollLeagueLauncherScrollBar4 = logicRoot.CreateAnchor("Anchor_ScrollLeagueLauncherScrollBar4", UIAnchor.Side.Top, new Vector2(0f,0f), new Vector2(434f,-180f), null, 0f);
			ScrollLeagueLauncherScrollBarPanel = scrollleaguelauncherscrollbarpanel;
			logicRoot.AttachPanelToAnchor(ScrollLeagueLauncherScrollBarPanel, Anchor_ScrollLeagueLauncherScrollBar4);
			ScrollLeagueLauncherScrollBarPanel.Position = new Vector3(ScrollLeagueLauncherScrollBarPanel.Position.x, ScrollLeagueLauncherScrollBarPanel.Position.y, 0f);
			
			InitializeLogic();
		}
		
		/// <summary>
		/// The null check and reset mean the history entry is disposed at most once, and only if
		/// SetData created it. The base scene is disposed last, after this class's own resources.
		/// </summary>
		public override void Dispose()
		{
			if (mUserInputAction != null)
			{
				mUserInputAction.Dispose();
				mUserInputAction = null;
			}
			mBindings.Dispose();
			base.Dispose();
		}
		
		#region AUTOGENERATED NGUI BINDINGS
		void InitializeLogic()
		{
			
		}
		#endregion
		
		/// <summary>
		/// Panels that depend on another panel receive that panel's object through its property.
		/// The dragger gets ScrollCasualLauncherPanel.DraggablePanel, and the scroll panel gets
		/// ScrollLeagueLauncherScrollBarPanel.ScrollBar. The scroll bar panel receives its data
		/// before the scroll panel does.
		/// </summary>
		public void SetData (Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, IChallengeController challengeController, IUIContext uiContext)
		{
			mShowLoadout = showLoadout;
			mErrorView = errorView;
			mLeaguePlayerSearchViewModel = leaguePlayerSearchViewModel;
			mChallengeController = challengeController;
			BlackScreenPanel.SetData(CloseScreen);
			CasualLauncherDialogPanel.SetData(showLoadout, errorView, CloseScreen, leaguePlayerSearchViewModel, uiContext);
			LeagueLauncherBackgroundDraggerPanel.SetData(ScrollCasualLauncherPanel.DraggablePanel, uiContext);
			ScrollLeagueLauncherScrollBarPanel.SetData(uiContext);
			ScrollCasualLauncherPanel.SetData(leaguePlayerSearchViewModel, ScrollLeagueLauncherScrollBarPanel.ScrollBar, challengeController, uiContext);
			mBindings.Initialize();
			// The entry is created last, so back input can fire only once every panel has its
			// data. The entry pairs CloseScreen with BackButtonCondition.
			mUserInputAction = uiContext.UserInputHistory.CreateEntry(CloseScreen, BackButtonCondition, "CasualLauncher.Close");
		}
		
		/// <summary>
		/// Back input is accepted only when the dialog's show/hide animation is not running and no
		/// outgoing challenge request is pending. For example, while OutgoingRequest.Value is
		/// non-null, this returns false even if the dialog is idle.
		/// </summary>
		bool BackButtonCondition()
		{
			return !CasualLauncherDialogPanel.IsShowHideAnimating.Value && mChallengeController.OutgoingRequest.Value == null;
		}
		
		/// <summary>
		/// The single close path shared by the black screen panel, the dialog panel and the
		/// back-input entry.
		/// </summary>
		void CloseScreen()
		{
			Hide();
		}
		
		Func<MatchType, IPromise<Nothing>> mShowLoadout;
		
		IErrorView mErrorView;
		
		ILeaguePlayerSearchViewModel mLeaguePlayerSearchViewModel;
		
		/// <summary>
		/// Read by BackButtonCondition, so it must be set by SetData before any back input is
		/// evaluated.
		/// </summary>
		IChallengeController mChallengeController;
		
		/// <summary>
		/// Null until SetData runs and again after Dispose.
		/// </summary>
		IUserHistoryEntry mUserInputAction;
	}
}
