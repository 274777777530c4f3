/*
 * Connects a matchmaking dialog prefab, loaded from the given asset bundle, to logic-side wrappers
 * and reports when the player aborts the search. The constructor hands the prefab path to the base
 * class and then builds one root panel with three children: an abort button and two sprites.
 * InitializeLogicClass subscribes to the button's click. Show re-enables the button and makes the
 * searching sprite visible. A click disables the button before raising OnDiscardJoinRequest.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Client.Interfaces.UserInterface.MatchmakingDialogPanel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MatchmakingDialogPanel
{
    public class MatchmakingDialogPanelLogic : AParsedUserInterfaceBase, IMatchmakingDialogPanel
    {
        public ILogicPanel MatchmakingDialogPanel { get; private set; }
        public ILogicImageButton AbortMatchmakingButton { get; private set; }
        public ILogicSprite SearchingSprite { get; private set; }
        public ILogicSprite LoadingSprite { get; private set; }

        public MatchmakingDialogPanelLogic(AssetBundle source) : base("GUI/Prefabs/MatchmakingDialog_UI_Prefab", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element goes into LogicElementList, and every element except the root also goes
        /// into the root panel's Children. The paths follow the prefab hierarchy, and the root
        /// panel is created with a null parent.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Assigning a new list discards any elements registered by an earlier call.
            LogicElementList = new List<ILogicElement>();

            MatchmakingDialogPanel = new LogicPanel(null, "/MatchmakingDialogPanel");
            LogicElementList.Add(MatchmakingDialogPanel);
            AbortMatchmakingButton = new LogicImageButton(MatchmakingDialogPanel, "/MatchmakingDialogPanel/AbortMatchmakingButton");
            LogicElementList.Add(AbortMatchmakingButton);
            MatchmakingDialogPanel.Children.Add(AbortMatchmakingButton);
            SearchingSprite = new LogicSprite(MatchmakingDialogPanel, "/MatchmakingDialogPanel/SearchingSprite");
            LogicElementList.Add(SearchingSprite);
            MatchmakingDialogPanel.Children.Add(SearchingSprite);
            LoadingSprite = new LogicSprite(MatchmakingDialogPanel, "/MatchmakingDialogPanel/LoadingSprite");
            LogicElementList.Add(LoadingSprite);
            MatchmakingDialogPanel.Children.Add(LoadingSprite);
        }

        protected override void InitializeLogicClass()
        {
            AbortMatchmakingButton.OnClick += OnAbortMatchmakingButtonClick;
        }

        public override void Show()
        {
            base.Show();
            // The button has to be enabled again here because an earlier abort click left it
            // disabled.
            EnableButtons(true);
            SearchingSprite.Visible = true;
        }

        public event EventHandler OnDiscardJoinRequest;

        private void OnAbortMatchmakingButtonClick(object sender, MouseActionEventArgs args)
        {
            // The button is disabled before subscribers run, so it is already off while they
            // handle the abort.
            EnableButtons(false);
            OnDiscardJoinRequest?.Invoke(this, EventArgs.Empty);
        }

        private void EnableButtons(bool isEnabled)
        {
            AbortMatchmakingButton.IsEnabled = isEnabled;
        }
    }
}
