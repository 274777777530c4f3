/*
 * Runs a combat chat window: the constructor wraps the prefab's send button, icon, text input and
 * five button anchors as logic elements, and SetData stores the mission and chat channel view
 * models, the UI context and the panel callbacks. SetData then creates one content button panel
 * per anchor, binds the send button and text submit to sending the typed text, and shows a
 * ship-anchored chat bubble for each message added to the channel. All bindings go into one
 * repository that is initialized at the end of SetData and released in Dispose. SetData must run
 * before any send or message handling, since those paths use the stored view models and callbacks.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CombatChatWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBubblePanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ChatBubblePanel;
using UnityEngine;
using RENSAREN.Client.UserInterface.CombatChatContentButtonPanel;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.CombatChatWindowPanel
{
    public class CombatChatWindowPanelLogic : AParsedUserInterfaceBase, ICombatChatWindowPanel
    {
        private IMissionViewModel mMissionViewModel;

        /// <summary>
        /// Collects every binding made in SetData, including those for the five content button
        /// panels, so a single Initialize activates them and a single Dispose releases them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        private Action<IUserInterfaceBase, IAnchorWrapper> mAddPanelCallback;
        private Action<IUserInterfaceBase, GameObject, Vector3> mAdd3DAnchoredPanelCallback;

        /// <summary>
        /// Each incoming message replaces this reference (or the opponent one) with a new bubble
        /// panel, so only the most recent bubble per side is held here.
        /// </summary>
        private ChatBubblePanelLogic mOwnChatBubblePanel;
        private ChatBubblePanelLogic mOpponentChatBubblePanel;
        private IChatChannelViewModel mChatChannelViewModel;
        private IUIContext mUiContext;
        private IUserHistoryEntry mUserInputAction;
        public ILogicPanel CombatChatWindowPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSprite Icon { get; private set; }
        public ILogicInput Input { get; private set; }
        public ILogicGameObject ButtonAnchor01 { get; private set; }
        public ILogicGameObject ButtonAnchor02 { get; private set; }
        public ILogicGameObject ButtonAnchor03 { get; private set; }
        public ILogicGameObject ButtonAnchor04 { get; private set; }
        public ILogicGameObject ButtonAnchor05 { get; private set; }

        /// <summary>
        /// The logic wrappers are built right away, so every element property is non-null from
        /// construction on, before InitializeLogicClass or SetData.
        /// </summary>
        public CombatChatWindowPanelLogic(AssetBundle source = null)
            : base("UserInterface/CombatUI/Panels/CombatChatWindowPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each element is registered both in LogicElementList and in the panel's Children; the
            // paths address nodes under the prefab root, and Panel is pointed at the same panel
            // object.
            LogicElementList = new List<ILogicElement>();
            CombatChatWindowPanel = new LogicPanel(null, "/CombatChatWindowPanel/CombatChatWindowPanel");
            Panel = CombatChatWindowPanel;

            Button = new LogicButton(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/InputGroup/ButtonGroup/Button");
            LogicElementList.Add(Button);
            CombatChatWindowPanel.Children.Add(Button);
            Icon = new LogicSprite(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/InputGroup/ButtonGroup/Button/Icon");
            LogicElementList.Add(Icon);
            CombatChatWindowPanel.Children.Add(Icon);
            Input = new LogicInput(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/InputGroup/Input");
            LogicElementList.Add(Input);
            CombatChatWindowPanel.Children.Add(Input);

            ButtonAnchor01 = new LogicGameObject(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/ButtonGroup/ButtonAnchor01");
            LogicElementList.Add(ButtonAnchor01);
            CombatChatWindowPanel.Children.Add(ButtonAnchor01);

            ButtonAnchor02 = new LogicGameObject(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/ButtonGroup/ButtonAnchor02");
            LogicElementList.Add(ButtonAnchor02);
            CombatChatWindowPanel.Children.Add(ButtonAnchor02);

            ButtonAnchor03 = new LogicGameObject(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/ButtonGroup/ButtonAnchor03");
            LogicElementList.Add(ButtonAnchor03);
            CombatChatWindowPanel.Children.Add(ButtonAnchor03);

            ButtonAnchor04 = new LogicGameObject(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/ButtonGroup/ButtonAnchor04");
            LogicElementList.Add(ButtonAnchor04);
            CombatChatWindowPanel.Children.Add(ButtonAnchor04);

            ButtonAnchor05 = new LogicGameObject(CombatChatWindowPanel, "/CombatChatWindowPanel/ContentGroup/ButtonGroup/ButtonAnchor05");
            LogicElementList.Add(ButtonAnchor05);
            CombatChatWindowPanel.Children.Add(ButtonAnchor05);
        }

        protected override void InitializeLogicClass()
        {
            // The window panel starts disabled.
            CombatChatWindowPanel.IsEnabled = false;

            // Dispose removes this same handler.
            OnHidden += OnPanelHidden;
        }

        private void OnPanelHidden()
        {
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }
        }

        /// <summary>
        /// The yield order fixes each anchor's 1-based index in CreateCombatChatContentButtonPanel:
        /// ButtonAnchor01 sends predefined message 1 and ButtonAnchor05 sends message 5.
        /// </summary>
        private IEnumerable<ILogicGameObject> Anchors
        {
            get
            {
                yield return ButtonAnchor01;
                yield return ButtonAnchor02;
                yield return ButtonAnchor03;
                yield return ButtonAnchor04;
                yield return ButtonAnchor05;
            }
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
        }

        public override void Dispose()
        {
            OnHidden -= OnPanelHidden;

            // Bindings are released before the view models are disposed; the view models passed to
            // SetData are disposed here by this panel.
            mBindings.Dispose();

            if (mChatChannelViewModel != null)
                mChatChannelViewModel.Dispose();
            if (mMissionViewModel != null)
                mMissionViewModel.Dispose();

            base.Dispose();
        }
        public void SetData(IMissionViewModel missionViewModel, Action<IUserInterfaceBase, IAnchorWrapper> addPanelCallback, Action<IUserInterfaceBase, GameObject, Vector3> add3DAnchoredPanelCallback, IChatChannelViewModel chatChannelViewModel, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mChatChannelViewModel = chatChannelViewModel;
            mAdd3DAnchoredPanelCallback = add3DAnchoredPanelCallback;
            mAddPanelCallback = addPanelCallback;
            mMissionViewModel = missionViewModel;

            // The button panels register their bindings first and the input bindings follow, all
            // before Initialize is called.
            CreateCombatChatContentButtonPanel(Anchors, mBindings, CloseWindow);

            mBindings.Click(Button, SendMessageCallback);
            mBindings.TextSubmitted(Input, (sender, args) => SendMessageCallback());

            // Unlike SendPredefinedMessage, this line does not check mChatChannelViewModel for
            // null.
            mBindings.ItemAdded(mChatChannelViewModel.Messages, OnNewChatMessageReceived);
            
            mBindings.Initialize();
        }

        private void CloseWindow()
        {
            this.Hide();
        }

        private void SendMessageCallback()
        {
            var message = Input.Text;
            // The input is cleared before the empty check, so it is reset even when nothing is
            // sent.
            Input.Text = string.Empty;

            // A null or empty text returns without sending and leaves the window open; any other
            // text is sent and the window is hidden.
            if (string.IsNullOrEmpty(message)) return;

            mChatChannelViewModel.SendMessage(message);

            CloseWindow();
        }

        private void OnNewChatMessageReceived(ChatMessage chatMessage)
        {
            // IsOwnMessage chooses the ship and the offset for the bubble; the bubble's timeout
            // comes from the UI context config.
            IChatBubblePanel chatBubblePanel = CreateChatBubblePanel(chatMessage.IsOwnMessage);
            chatBubblePanel.SetData(chatMessage, mUiContext.Config.ChatBubbleTimeout, mUiContext);

            chatBubblePanel.Show();
        }

        private IShipViewModel GetShip(bool isOwnMessage)
        {
            // Reads the current Value of the own or enemy ship property at the moment the message
            // arrives.
            return isOwnMessage ? mMissionViewModel.OwnShip.Value : mMissionViewModel.EnemyShip.Value;
        }

        private IChatBubblePanel CreateChatBubblePanel(bool isOwnMessage)
        {
            var ship = GetShip(isOwnMessage);
            // Both branches create a fresh bubble panel and attach it to the ship's "anchor_body"
            // object; they differ only in the field they store it in and the config offset they
            // use.
            if (isOwnMessage)
            {
                mOwnChatBubblePanel = new ChatBubblePanelLogic(null);

                mAdd3DAnchoredPanelCallback.Invoke(mOwnChatBubblePanel, ship.GetAnchor("anchor_body").gameObject, mUiContext.Config.OwnCaptainPanelChatBubbleOffset);
                return mOwnChatBubblePanel;
            }

            mOpponentChatBubblePanel = new ChatBubblePanelLogic(null);
            mAdd3DAnchoredPanelCallback.Invoke(mOpponentChatBubblePanel, ship.GetAnchor("anchor_body").gameObject, mUiContext.Config.OpponentCaptainPanelChatBubbleOffset);
            return mOpponentChatBubblePanel;
            
        }
        private void CreateCombatChatContentButtonPanel(IEnumerable<ILogicGameObject> anchors, BindingRepository bindingRepository, Action onButtonClickCallback)
        {
            // Indices start at 1, so the five anchors map to predefined messages 1 through 5.
            var panelIndex = 1;

            foreach (var anchor in anchors)
            {
                // panelIndex is declared outside the loop, so a lambda capturing it directly would
                // read its final value of 6 on every click; the per-iteration copy gives each
                // button its own 1 to 5.
                var buttonIndex = panelIndex;
                var combatChatContentButtonPanel = new CombatChatContentButtonPanelLogic(null);

                // The content button panel is attached through the callback at the anchor's
                // GameObject.
                mAddPanelCallback.Invoke(combatChatContentButtonPanel, new DynamicAnchorWrapper(anchor.ConnectorComponent.GameObject));

                // Each content button's visibility follows the mission's IsVisible.
                bindingRepository.Bind(mMissionViewModel.IsVisible, combatChatContentButtonPanel.Visible());

                // A click sends the predefined message for this button and then runs the callback,
                // which here is CloseWindow.
                bindingRepository.Click(combatChatContentButtonPanel.Button, () =>
                {
                    SendPredefinedMessage(buttonIndex);
                    onButtonClickCallback();
                });

                // The icon texture path for this index is looked up once from the chat view model
                // and bound a single time.
                bindingRepository.BindOnce(mMissionViewModel.ChatViewModel.LookupTexturePathForPredefinedMessage(buttonIndex), combatChatContentButtonPanel.Icon.Texture());

                // The depth is adjusted by the button's index, from 1 to 5.
                combatChatContentButtonPanel.AdjustDepth(buttonIndex);

                panelIndex++;
            }
        }

        private void SendPredefinedMessage(int panelIndex)
        {
            // With no chat channel set, a predefined button click sends nothing, but the caller
            // still closes the window.
            if (mChatChannelViewModel == null) return;

            mChatChannelViewModel.SendPredefinedMessage(panelIndex);
        }
    }
}
