/*
 * Builds the main menu scene out of fourteen named anchors placed on screen and two panels, a main
 * menu panel and a content parade panel, each attached to its own centred anchor. The short
 * constructor creates default panel instances and forwards them to the layout constructor, which
 * creates the anchors and attaches the panels. The data constructor runs that chain first and only
 * then hands view models and callbacks to each panel through SetData. The Panels and Anchors
 * properties give the base scene the created objects in creation order, and Show adds a memory
 * release after the base show.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.ContentParadePanel;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.MainMenuPanel;
using RENSAREN.Client.Interfaces.UserInterface.MainMenuScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ContentParadePanel;
using RENSAREN.Client.UserInterface.MainMenuPanel;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;
using Dalvevio.Unity.NGUI;
using Dalvevio.Unity.NGUI.Internal;
namespace RENSAREN.Client.UserInterface.MainMenuScene
{
	public class MainMenuSceneLogic : ABaseUserInterfaceScene, IMainMenuScene, IUserInterfaceScene, IDisposable
	{
		/// <summary>
		/// Centred anchor that holds the main menu panel; it and every other anchor property stay
		/// null until the layout constructor assigns them.
		/// </summary>
		public IAnchorWrapper Anchor_MainMenu0 { get; private set; } = null;

		public IAnchorWrapper CampaignGroup1 { get; private set; } = null;

		public IAnchorWrapper CasualGroup2 { get; private set; } = null;

		public IAnchorWrapper LeagueGroup3 { get; private set; } = null;

		public IAnchorWrapper MapGroup4 { get; private set; } = null;

		public IAnchorWrapper PracticeGroup5 { get; private set; } = null;

		public IAnchorWrapper ShopGroup6 { get; private set; } = null;

		public IAnchorWrapper BadgesGroup7 { get; private set; } = null;

		public IAnchorWrapper DailyQuestGroup8 { get; private set; } = null;

		public IAnchorWrapper LoadoutGroup9 { get; private set; } = null;

		public IAnchorWrapper MainQuestGroup10 { get; private set; } = null;

		public IAnchorWrapper PlayerProfileGroup11 { get; private set; } = null;

		public IAnchorWrapper CouponGroup12 { get; private set; } = null;

		public IAnchorWrapper Anchor_ContentParade13 { get; private set; } = null;

		public IMainMenuPanel MainMenuPanel { get; private set; } = null;

		public IContentParadePanel ContentParadePanel { get; private set; } = null;

		/// <summary>
		/// Yields the two panels with the main menu first; as an iterator it reads the current
		/// property values on each enumeration rather than a stored list.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return MainMenuPanel;
				yield return ContentParadePanel;
			}
		}

		/// <summary>
		/// Yields all fourteen anchors in the order the layout constructor creates them; keep this
		/// list in step with the constructor when an anchor is added or removed.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_MainMenu0;
				yield return CampaignGroup1;
				yield return CasualGroup2;
				yield return LeagueGroup3;
				yield return MapGroup4;
				yield return PracticeGroup5;
				yield return ShopGroup6;
				yield return BadgesGroup7;
				yield return DailyQuestGroup8;
				yield return LoadoutGroup9;
				yield return MainQuestGroup10;
				yield return PlayerProfileGroup11;
				yield return CouponGroup12;
				yield return Anchor_ContentParade13;
			}
		}

		/// <summary>
		/// Supplies freshly created panels so the layout constructor always has instances to
		/// attach; no data is given to them here.
		/// </summary>
		public MainMenuSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new MainMenuPanelLogic(null), new ContentParadePanelLogic(null))
		{
		}

		/// <summary>
		/// Both panel arguments must be non-null because each is dereferenced as soon as its anchor
		/// exists; every anchor and panel is in place before InitializeLogic runs.
		/// </summary>
		public MainMenuSceneLogic(ILogicRoot logicRoot, IMainMenuPanel mainmenupanel, IContentParadePanel contentparadepanel)
			: base(logicRoot)
		{
			Anchor_MainMenu0 = logicRoot.CreateAnchor("Anchor_MainMenu0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			MainMenuPanel = mainmenupanel;
			logicRoot.AttachPanelToAnchor(MainMenuPanel, Anchor_MainMenu0);
			// Sets only the depth coordinate to zero, keeping the x and y the panel has after
			// being attached.
			MainMenuPanel.Position = new Vector3(MainMenuPanel.Position.x, MainMenuPanel.Position.y, 0f);
			// Top-anchored groups are offsets from the top edge, mostly in mirrored pairs:
			// Campaign at (251, -648) faces Casual at (-251, -648), Practice at (251, -548) faces
			// League at (-251, -548), and Shop at (453, -377) faces Coupon at (-453, -377).
			CampaignGroup1 = logicRoot.CreateAnchor("CampaignGroup1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(251f, -648f), null, 0f);
			CasualGroup2 = logicRoot.CreateAnchor("CasualGroup2", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-251f, -648f), null, 0f);
			LeagueGroup3 = logicRoot.CreateAnchor("LeagueGroup3", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-251f, -548f), null, 0f);
			MapGroup4 = logicRoot.CreateAnchor("MapGroup4", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, -570f), null, 0f);
			PracticeGroup5 = logicRoot.CreateAnchor("PracticeGroup5", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(251f, -548f), null, 0f);
			ShopGroup6 = logicRoot.CreateAnchor("ShopGroup6", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(453f, -377f), null, 0f);
			// Badges at (297, -61) mirrors Daily Quest at (-297, -61); Main Quest at (-433, -61)
			// shares their height, and Player Profile sits centred slightly lower at (0, -72).
			BadgesGroup7 = logicRoot.CreateAnchor("BadgesGroup7", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(297f, -61f), null, 0f);
			DailyQuestGroup8 = logicRoot.CreateAnchor("DailyQuestGroup8", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-297f, -61f), null, 0f);
			// Loadout uses the same offset as Campaign, (251, -648), so the two groups occupy the
			// same spot.
			LoadoutGroup9 = logicRoot.CreateAnchor("LoadoutGroup9", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(251f, -648f), null, 0f);
			MainQuestGroup10 = logicRoot.CreateAnchor("MainQuestGroup10", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-433f, -61f), null, 0f);
			PlayerProfileGroup11 = logicRoot.CreateAnchor("PlayerProfileGroup11", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, -72f), null, 0f);
			CouponGroup12 = logicRoot.CreateAnchor("CouponGroup12", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-453f, -377f), null, 0f);
			Anchor_ContentParade13 = logicRoot.CreateAnchor("Anchor_ContentParade13", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			ContentParadePanel = contentparadepanel;
			logicRoot.AttachPanelToAnchor(ContentParadePanel, Anchor_ContentParade13);
			ContentParadePanel.Position = new Vector3(ContentParadePanel.Position.x, ContentParadePanel.Position.y, 0f);
			InitializeLogic();
		}

		/// <summary>
		/// Chains to the single-argument constructor, so the default panels exist and are attached
		/// before SetData is called on them.
		/// </summary>
		public MainMenuSceneLogic(ILogicRoot logicRoot, IMainMenuViewModel mainMenuViewModel, Action openPlayerProfile, IMainGoalDisplayScene mainGoalDisplayScene, Action<Action> openDailyQuestOverview, IInventoryNotificationViewModel inventoryNotification, Func<IFactionTrophiesScene> createFactionTrophiesScene, Func<IFactionTrophiesClaimScene> createFactionTrophiesClaimScene, Action<int> startChallenge, IBalanceViewModels balanceViewModels, RotationInformationDto rotationInformation, IStaticData staticData, IAchievementServiceAdapter achievementServiceAdapter, IUIContext uiContext)
			: this(logicRoot)
		{
			// The scene's own AddPanel and RemoveAndDisposePanel are passed in as callbacks, so
			// the main menu panel adds and removes panels through this scene.
			MainMenuPanel.SetData(mainMenuViewModel, openPlayerProfile, mainGoalDisplayScene, openDailyQuestOverview, inventoryNotification, createFactionTrophiesScene, createFactionTrophiesClaimScene, AddPanel, RemoveAndDisposePanel, startChallenge, balanceViewModels, uiContext);
			// The content parade panel gets only the inventory part of the main menu view model,
			// together with the rotation, static data, achievement and UI context sources.
			ContentParadePanel.SetData(mainMenuViewModel.InventoryViewModel, rotationInformation, staticData, achievementServiceAdapter, uiContext);
		}

		public override void Show()
		{
			base.Show();
			// Runs only after base.Show has returned, so the release follows the base show steps.
			Memory.ReleaseUnusedAndGc();
		}

		private void InitializeLogic()
		{
		}
	}
}
