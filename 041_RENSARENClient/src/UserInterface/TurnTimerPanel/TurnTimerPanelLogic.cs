/*
 * Runs a turn-timer panel. The constructor wraps a root panel and five child elements, each found
 * by its hierarchy path, and SetData later wires them to a timer view model and to observable
 * state. Bindings and animations live in two repositories. SetData starts both with Initialize
 * after all registrations, and Dispose releases them. The end-turn button combines three inputs:
 * the spawn selection, the current turn order's IsOwn flag, and an input flag updated from
 * InputEnabledMessage. SetData relies on mBindings having been created by InitializeLogicClass.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TurnTimerPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.UserInterface.TurnTimerPanel
{
    public class TurnTimerPanelLogic : AParsedUserInterfaceBase, ITurnTimerPanel
    {
        /// <summary>
        /// Readonly, so the same observable instance stays part of the button rule each time the
        /// turn order changes and OnTurnOrderChanged rebinds.
        /// </summary>
        private readonly IObservableVariable<bool> mInputEnabled = new ObservableBool();

        private BindingRepository mBindings;

        private AnimationRepository mAnimations;

        /// <summary>
        /// Kept from SetData so OnTurnOrderChanged can feed it into the button enablement rule.
        /// </summary>
        private IObservableValue<ISpawnSelectionViewModel> mSpawnSelection;

        /// <summary>
        /// Kept for its Config, which the friend/foe coloring of the timer needs.
        /// </summary>
        private IUIContext mUiContext;

        public ILogicPanel TurnTimerPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicSprite Icon { get; private set; }

        public ILogicLabel TurnLabel { get; private set; }

        public ILogicSprite Timer { get; private set; }

        public ILogicSprite Highlight { get; private set; }

        public TurnTimerPanelLogic(AssetBundle source = null) : base("UserInterface/CombatUI/Panels/TurnTimerPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child is both added to LogicElementList and registered in the root panel's
            // Children, so a new element needs both steps.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            TurnTimerPanel = new LogicPanel(null, "/TurnTimerPanel/TurnTimerPanel");
            Panel = TurnTimerPanel;
            Button = new LogicButton(TurnTimerPanel, "/TurnTimerPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            TurnTimerPanel.Children.Add(Button);
            Icon = new LogicSprite(TurnTimerPanel, "/TurnTimerPanel/ButtonGroup/ScaleGroup/Icon");
            LogicElementList.Add(Icon);
            TurnTimerPanel.Children.Add(Icon);
            TurnLabel = new LogicLabel(TurnTimerPanel, "/TurnTimerPanel/ButtonGroup/ScaleGroup/TurnLabel");
            LogicElementList.Add(TurnLabel);
            TurnTimerPanel.Children.Add(TurnLabel);
            Timer = new LogicSprite(TurnTimerPanel, "/TurnTimerPanel/ButtonGroup/ScaleGroup/Timer");
            LogicElementList.Add(Timer);
            TurnTimerPanel.Children.Add(Timer);
            Highlight = new LogicSprite(TurnTimerPanel, "/TurnTimerPanel/ButtonGroup/ScaleGroup/Highlight");
            LogicElementList.Add(Highlight);
            TurnTimerPanel.Children.Add(Highlight);
        }

        protected override void InitializeLogicClass()
        {
            mBindings = new BindingRepository();
        }

        public void SetData(
            ITimerViewModel viewModel, 
            IObservableValue<bool> isVisible,
            IObservableValue<ITurnOrderViewModel> turnOrder,
            IObservableValue<ISpawnSelectionViewModel> spawnSelection,
            IUIContext uiContext)
        {
            mUiContext = uiContext;
            // Built here rather than in InitializeLogicClass because it needs the update
            // dispatcher that only the context supplies.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mSpawnSelection = spawnSelection;

            mBindings.Bind(viewModel.RelativeTimeLeft, Utilities.Sprite.FillAmount(Timer));

            // Highlight is on when absolute time left is at most 5, for example on at 5.0 and off
            // at 5.1.
            mBindings.Bind(viewModel.AbsoluteTimeLeft, Utilities.Element.Enabled(Highlight), (v) => v <= 5f);
            // Each trigger looks at absolute time-left changes and decides when its sound plays.
            mAnimations.PlaySoundIf(viewModel.AbsoluteTimeLeft, Utilities.Trigger.EachFullNumberSmaller(5f), "Sound/UI/UI_TurnTimerAlarmPing_0000");
            mAnimations.PlaySoundIf(viewModel.AbsoluteTimeLeft, Utilities.Trigger.IsNull, "Sound/UI/UI_TurnTimerAlarmEnd_0000");

            mBindings.Bind(isVisible, Utilities.Panel.Visible(this));
            mBindings.Click(Button, () => viewModel.EndTurn());

            // OnTurnOrderChanged receives its own BindingRepository argument, which holds all
            // bindings that depend on the current turn order.
            mBindings.BindHierarchicalNotNull(turnOrder, OnTurnOrderChanged);
            mBindings.BindMessage<InputEnabledMessage>(OnInputEnabled);

            // Called only after every binding is registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void OnInputEnabled(InputEnabledMessage message)
        {
            mInputEnabled.Value = message.IsEnabled;
        }

        private void OnTurnOrderChanged(
            ITurnOrderViewModel turnOrder,
            BindingRepository bindings)
        {
            Utilities.Helper.BindFriendFoeColors(bindings, turnOrder.IsOwn, Timer, mUiContext.Config);

            // Button is enabled only when isOwn is true, selection is null and inputEnabled is
            // true. For example, with isOwn true and inputEnabled true, a non-null selection still
            // yields false.
            bindings.MultiBind(
                mSpawnSelection,
                turnOrder.IsOwn,
                mInputEnabled,
                Utilities.Element.Enabled(Button),
                (selection, isOwn, inputEnabled) => isOwn && selection == null ? inputEnabled : false);

            // The turn count is passed as the argument of a localized format key instead of being
            // printed raw.
            bindings.Bind(
                turnOrder.TotalTurnCount,
                Utilities.Element.Text(TurnLabel),
                count => LocalizationManager.Instance.TranslateText("CombatUserInterface_TurnTimer_TurnCount", count));
        }

        public override void Dispose()
        {
            // Animations go first, then bindings, then the base panel.
            mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
