/*
 * Builds the logic model for the combat chat button and binds its visibility, enabled state and
 * click action. The constructor creates the root panel and one button. SetData binds the caller's
 * visibility value to the panel and the button click to the callback. It keeps the button disabled
 * until the given chat channel promise resolves, then initializes all bindings at once. Dispose
 * releases only the bindings, since this panel keeps no animation repository.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.CombatChatButtonPanel
{
    using Dalvevio.Unity;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    
    using global::RENSAREN.Client.UserInterface.Animations;
    using global::RENSAREN.Client.UserInterface.Utilities;
    using Dalvevio.Core.Compatibility.Promises;
    using System;
    using System.Collections.Generic;

    public class CombatChatButtonPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.CombatChatButtonPanel.ICombatChatButtonPanel
    {
        public ILogicPanel CombatChatButtonPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Starts false, so the button is disabled until the chat channel promise resolves.
        /// </summary>
        private readonly ObservableBool mChatRunning = new ObservableBool(false);

        /// <summary>
        /// The asset bundle argument is optional and defaults to null.
        /// </summary>
        public CombatChatButtonPanelLogic(UnityEngine.AssetBundle source = null)
            : base("UserInterface/CombatUI/Panels/CombatChatButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            CombatChatButtonPanel = new LogicPanel(null, "/CombatChatButtonPanel/CombatChatButtonPanel");
            Panel = CombatChatButtonPanel;

            Button = new LogicButton(CombatChatButtonPanel, "/CombatChatButtonPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            CombatChatButtonPanel.Children.Add(Button);
        }
        
        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }
        
        protected override void InitializeLogicClass() { }

        public void SetData(IObservableValue<bool> isVisible, Action onClickCallback, IPromise<IChatChannelViewModel> channelPromise)
        {
            mBindings.Bind(isVisible, this.Visible());
            // The resolved view model is ignored; only completion counts. If the promise never
            // resolves, the button stays disabled.
            channelPromise.Then(p => { mChatRunning.Value = true; });
            mBindings.Bind(mChatRunning, Button.Enabled());
            mBindings.Click(Button, onClickCallback);
            // Called after every binding is registered, so all four are covered by one
            // initialization.
            mBindings.Initialize();
        }
    }
}
