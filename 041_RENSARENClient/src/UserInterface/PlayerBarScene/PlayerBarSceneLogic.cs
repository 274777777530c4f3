/*
 * Sets up the bar shown on the menu screens. The constructor creates one anchor per panel,
 * attaches the panel to it and zeroes only the panel's depth, in the fixed order that Panels and
 * Anchors later yield. SetData must run after construction: it passes each panel its slice of the
 * view models together with the shared UI context. The hard currency panel is fed only while the
 * hard currency shop is on, and Show hides it again whenever the shop is off. The UI context comes
 * only from the first constructor, which chains to the second one and then stores the context.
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
using RENSAREN.Client.Interfaces.UserInterface.ChallengesPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBarPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.SettingsPanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.SoftCurrencyPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ChallengesPanel;
using RENSAREN.Client.UserInterface.ChatBarPanel;
using RENSAREN.Client.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.UserInterface.PlayerBarBackgroundPanel;
using RENSAREN.Client.UserInterface.SettingsPanel;
using RENSAREN.Client.UserInterface.SoftCurrencyPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PlayerBarScene
{
	/// <summary>
	/// The bar of the menu screens: chat, incoming challenges, settings and the two currencies,
	/// placed as the level-up screen places the same panels over it.
	/// </summary>
	public class PlayerBarSceneLogic : ABaseUserInterfaceScene, IPlayerBarScene
	{
		/// <summary>
		/// Set only by the first constructor, and only after the chained constructor has placed
		/// every panel. SetData and Show read it for the UI context and for its payment
		/// configuration.
		/// </summary>
		private readonly IUIContext mUiContext;

		/// <summary>
		/// One anchor per panel. The digit at the end of each name is the position of that anchor
		/// and its panel in Anchors and Panels.
		/// </summary>
		public IAnchorWrapper Anchor_PlayerBarBackground0 { get; private set; }
		public IAnchorWrapper Anchor_ChatBar1 { get; private set; }
		public IAnchorWrapper Anchor_Challenges2 { get; private set; }
		public IAnchorWrapper Anchor_Settings3 { get; private set; }
		public IAnchorWrapper Anchor_SoftCurrency4 { get; private set; }
		public IAnchorWrapper Anchor_HardCurrency5 { get; private set; }

		/// <summary>
		/// Each panel is attached to its matching anchor in the constructor and is never swapped
		/// afterwards, since the setters are private.
		/// </summary>
		public IPlayerBarBackgroundPanel PlayerBarBackgroundPanel { get; private set; }
		public IChatBarPanel ChatBarPanel { get; private set; }
		public IChallengesPanel ChallengesPanel { get; private set; }
		public ISettingsPanel SettingsPanel { get; private set; }
		public ISoftCurrencyPanel SoftCurrencyPanel { get; private set; }
		public IHardCurrencyPanel HardCurrencyPanel { get; private set; }

		/// <summary>
		/// Yields the six panels in the same order as Anchors, so the nth panel is the one attached
		/// to the nth anchor.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get { yield return PlayerBarBackgroundPanel; yield return ChatBarPanel; yield return ChallengesPanel; yield return SettingsPanel; yield return SoftCurrencyPanel; yield return HardCurrencyPanel; }
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get { yield return Anchor_PlayerBarBackground0; yield return Anchor_ChatBar1; yield return Anchor_Challenges2; yield return Anchor_Settings3; yield return Anchor_SoftCurrency4; yield return Anchor_HardCurrency5; }
		}

		/// <summary>
		/// Builds the six panel logics itself and passes them to the second constructor. That
		/// constructor runs first, so the panels are placed before the UI context is stored.
		/// </summary>
		public PlayerBarSceneLogic(ILogicRoot logicRoot, IPlayerViewModel playerViewModel, IUIContext uiContext)
			: this(logicRoot, new PlayerBarBackgroundPanelLogic(null), new ChatBarPanelLogic(null), new ChallengesPanelLogic(null), new SettingsPanelLogic(null), new SoftCurrencyPanelLogic(null), new HardCurrencyPanelLogic(null))
		{
			mUiContext = uiContext;
		}

		/// <summary>
		/// Takes the panels from the caller. None of them may be null, because each panel's
		/// Position is read as soon as it has been attached.
		/// </summary>
		public PlayerBarSceneLogic(ILogicRoot logicRoot, IPlayerBarBackgroundPanel playerbarbackgroundpanel, IChatBarPanel chatbarpanel, IChallengesPanel challengespanel, ISettingsPanel settingspanel, ISoftCurrencyPanel softcurrencypanel, IHardCurrencyPanel hardcurrencypanel)
			: base(logicRoot)
		{
			// Only the background hangs from the top edge. The other five panels hang from the
			// bottom and differ only in the x of the second vector: chat -94, challenges -413,
			// settings 0, hard currency 197, soft currency 367.84.
			Anchor_PlayerBarBackground0 = logicRoot.CreateAnchor("Anchor_PlayerBarBackground0", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			PlayerBarBackgroundPanel = playerbarbackgroundpanel;
			logicRoot.AttachPanelToAnchor(PlayerBarBackgroundPanel, Anchor_PlayerBarBackground0);
			// Keeps the x and y the panel has after attaching and sets only its depth to 0. The
			// same step follows every attach below.
			PlayerBarBackgroundPanel.Position = new Vector3(PlayerBarBackgroundPanel.Position.x, PlayerBarBackgroundPanel.Position.y, 0f);
			Anchor_ChatBar1 = logicRoot.CreateAnchor("Anchor_ChatBar1", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(-94f, 0f), null, 0f);
			ChatBarPanel = chatbarpanel;
			logicRoot.AttachPanelToAnchor(ChatBarPanel, Anchor_ChatBar1);
			ChatBarPanel.Position = new Vector3(ChatBarPanel.Position.x, ChatBarPanel.Position.y, 0f);
			Anchor_Challenges2 = logicRoot.CreateAnchor("Anchor_Challenges2", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(-413f, 0f), null, 0f);
			ChallengesPanel = challengespanel;
			logicRoot.AttachPanelToAnchor(ChallengesPanel, Anchor_Challenges2);
			ChallengesPanel.Position = new Vector3(ChallengesPanel.Position.x, ChallengesPanel.Position.y, 0f);
			Anchor_Settings3 = logicRoot.CreateAnchor("Anchor_Settings3", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			SettingsPanel = settingspanel;
			logicRoot.AttachPanelToAnchor(SettingsPanel, Anchor_Settings3);
			SettingsPanel.Position = new Vector3(SettingsPanel.Position.x, SettingsPanel.Position.y, 0f);
			Anchor_SoftCurrency4 = logicRoot.CreateAnchor("Anchor_SoftCurrency4", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(367.84f, 0f), null, 0f);
			SoftCurrencyPanel = softcurrencypanel;
			logicRoot.AttachPanelToAnchor(SoftCurrencyPanel, Anchor_SoftCurrency4);
			SoftCurrencyPanel.Position = new Vector3(SoftCurrencyPanel.Position.x, SoftCurrencyPanel.Position.y, 0f);
			Anchor_HardCurrency5 = logicRoot.CreateAnchor("Anchor_HardCurrency5", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(197f, 0f), null, 0f);
			HardCurrencyPanel = hardcurrencypanel;
			logicRoot.AttachPanelToAnchor(HardCurrencyPanel, Anchor_HardCurrency5);
			HardCurrencyPanel.Position = new Vector3(HardCurrencyPanel.Position.x, HardCurrencyPanel.Position.y, 0f);
		}

		/// <summary>
		/// Passes each panel the part of the data it shows, always with the same UI context.
		/// accountMetaDataViewModel is read at once for its soft currency balance, so it must not
		/// be null.
		/// </summary>
		public void SetData(IChatScene chatScene, IAccountMetaDataViewModel accountMetaDataViewModel, Action onPlayerProfileOpen, IClientMasterImageViewModel masterImageViewModel, IObservableValue<IChatChannelViewModel> chatChannelViewModel, Action openHardCurrencyShop, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, ISettingsScene settingsScene, IReceivedChallengesDialogScene receivedChallengesDialogScene, IObservableVariable<IIncomingChallengeRequestsViewModel> incomingChallengeRequestsViewModel)
		{
			// The profile opens from the main menu panel and no bar panel shows the master image,
			// so onPlayerProfileOpen and masterImageViewModel have no taker here.
			ChatBarPanel.SetData(chatScene, chatChannelViewModel, mUiContext);
			// The challenges panel hands every new set of requests to the received-challenges dialog.
			ChallengesPanel.SetData(incomingChallengeRequestsViewModel, receivedChallengesDialogScene, mUiContext);
			// The settings panel also gets the logic root that the base scene keeps from
			// construction.
			SettingsPanel.SetData(settingsScene, mLogicRoot, mUiContext);
			// Only the balance is handed over, not the whole account view model.
			SoftCurrencyPanel.SetData(accountMetaDataViewModel.SoftCurrencyBalance, mUiContext);
			// As on the level-up screen, the hard currency panel gets data only with the shop on.
			if (mUiContext.PaymentModelConfig.ShowHcShop)
				HardCurrencyPanel.SetData(openHardCurrencyShop, hardCurrencyBalanceViewModel, mUiContext);
		}

		/// <summary>
		/// The base class shows the scene first. Then the shop flag decides the hard currency
		/// panel's visibility, so this is the last visibility the panel gets in this call.
		/// </summary>
		public override void Show()
		{
			base.Show();
			// The flag is read on every Show, so a change in the payment configuration takes
			// effect the next time the bar is shown.
			HardCurrencyPanel.Visible().Invoke(mUiContext.PaymentModelConfig.ShowHcShop);
		}
	}
}
