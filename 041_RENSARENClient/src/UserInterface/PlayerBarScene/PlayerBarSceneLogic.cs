using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.PlayerBarBackgroundPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PlayerBarScene
{
	/// <summary>
	/// The bar along the top of the menu screens. The received-challenges dialog it takes ready
	/// made is given every new set of incoming challenge requests while the bar lives.
	/// </summary>
	public class PlayerBarSceneLogic : ABaseUserInterfaceScene, IPlayerBarScene
	{
		private readonly IUIContext mUiContext;
		private readonly BindingRepository mBindings = new BindingRepository();

		public IAnchorWrapper Anchor_PlayerBarBackground0 { get; private set; }

		public IPlayerBarBackgroundPanel PlayerBarBackgroundPanel { get; private set; }

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get { yield return PlayerBarBackgroundPanel; }
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get { yield return Anchor_PlayerBarBackground0; }
		}

		public PlayerBarSceneLogic(ILogicRoot logicRoot, IPlayerViewModel playerViewModel, IUIContext uiContext)
			: this(logicRoot, new PlayerBarBackgroundPanelLogic(null))
		{
			mUiContext = uiContext;
		}

		public PlayerBarSceneLogic(ILogicRoot logicRoot, IPlayerBarBackgroundPanel playerbarbackgroundpanel)
			: base(logicRoot)
		{
			Anchor_PlayerBarBackground0 = logicRoot.CreateAnchor("Anchor_PlayerBarBackground0", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			PlayerBarBackgroundPanel = playerbarbackgroundpanel;
			logicRoot.AttachPanelToAnchor(PlayerBarBackgroundPanel, Anchor_PlayerBarBackground0);
			PlayerBarBackgroundPanel.Position = new Vector3(PlayerBarBackgroundPanel.Position.x, PlayerBarBackgroundPanel.Position.y, 0f);
		}

		public void SetData(IChatScene chatScene, IAccountMetaDataViewModel accountMetaDataViewModel, Action onPlayerProfileOpen, IClientMasterImageViewModel masterImageViewModel, IObservableValue<IChatChannelViewModel> chatChannelViewModel, Action openHardCurrencyShop, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, ISettingsScene settingsScene, IReceivedChallengesDialogScene receivedChallengesDialogScene, IObservableVariable<IIncomingChallengeRequestsViewModel> incomingChallengeRequestsViewModel)
		{
			// Requests are null until the chat session knows them.
			mBindings.Bind(incomingChallengeRequestsViewModel, requests =>
				{
					if (requests != null)
					{
						receivedChallengesDialogScene.SetData(requests, mUiContext);
					}
				});
			mBindings.Initialize();
		}

		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
