namespace RENSAREN.Client.ViewModels
{
    using RENSAREN.UnityCommons.Gameplay.MissionEnd;
    // System
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // Core
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Events;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

    // Client
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Events;

    using RENSAREN.UnityCommons.Gameplay;
    using RENSAREN.UnityCommons.ResourceLoading;

    /// <summary>
    /// Binding class for UI handling.
    /// </summary>
    public class BattleObjective : AnEventPublisher, IVisualGameworldStateComponentListener, IDisposable
    {
        public readonly BattleObjectiveStateComponent Component;

        /// <summary>
        /// VisualGameworldStateComponent.
        /// </summary>
        private readonly VisualGameworldStateComponent mVisualGameworldState;

        /// <summary>
        /// Localized text for this BattleObjective.
        /// </summary>
        public IObservableValue<string> CurrentText => mCurrentText;

        private readonly ObservableVariable<string> mCurrentText = new ObservableVariable<string>();

        /// <summary>
        /// Boolean indicator for visibility of UI.
        /// </summary>
        public IObservableValue<bool> IsVisible => mIsVisible;

        private readonly ObservableVariable<bool> mIsVisible = new ObservableVariable<bool>();

        /// <summary>
        /// Style of the UI.
        /// </summary>
        public IObservableValue<BattleObjectiveStyle> CurrentStyle => mCurrentStyle;
        
        private readonly ObservableVariable<BattleObjectiveStyle> mCurrentStyle = new ObservableVariable<BattleObjectiveStyle>();
        
        /// <summary>
        /// UnityEngine.Resources ResourceLoader instance.
        /// </summary>
        private readonly IResourceLoader mResourceLoader;
            
        /// <summary>
        /// Currently set BattleObjectiveStateDefinition.
        /// </summary>
        private BattleObjectiveStateDefinition mCurrentState;

        /// <summary>
        /// Constructor. Registers Listener to the VisualGameworldStateComponent.
        /// </summary>
        /// <param name="component">BattleObjectiveStateComponent Model.</param>
        /// <param name="visualGameworldState">VisualGameworldStateComponent to listen for changes.</param>
        /// <param name="resourceLoader">ResourceLoader used to load the styles.</param>
        public BattleObjective(
            BattleObjectiveStateComponent component,
            VisualGameworldStateComponent visualGameworldState,
            IResourceLoader resourceLoader)
        {
            Component = component;

            mVisualGameworldState = visualGameworldState;

            mResourceLoader = resourceLoader;

            // Registered before the initial state is set, so later value changes are not missed;
            // Dispose must remove it.
            visualGameworldState.AddListener(this);

            // With no initial state, text, style and visibility keep their defaults until
            // SetCurrentState is called.
            if (component.CurrentState != null)
            {
                SetCurrentState(component.CurrentState);
            }
        }
        
        /// <summary>
        /// Dispose of the VisualGameworldStateComponent listener.
        /// </summary>
        public void Dispose()
        {
            mVisualGameworldState.RemoveListener(this);
        }

        /// <summary>
        /// Gameworld state changeded callback registered with the VisualGameworldStateComponent listener.
        /// </summary>
        /// <param name="id">Id of the changed ValueEntry</param>
        /// <param name="delta">Delta value of the ValueEntry</param>
        /// <param name="newValue">new value of the ValueEntry</param>
        public void OnGameworldStateChanged(
            int id,
            float delta,
            float newValue)
        {
            // Only values shown in the current state's text trigger a retranslation; updates
            // before any state is set are ignored.
            if (mCurrentState != null && mCurrentState.StatusValueIds.Contains(id))
            {
                UpdateText();
            }
        }

        /// <summary>
        /// Loads a new UI design from the current state's stylepath or resource folder and sets the wrapping ObservableValue.
        /// </summary>
        private void UpdateStyle()
        {
            // Called only after a state is set, so mCurrentState is non-null here.
            mCurrentStyle.Value = mResourceLoader.LoadResource<BattleObjectiveStyle>(mCurrentState.StylePath);
        }

        /// <summary>
        /// Sets the visibility of the UI object.
        /// </summary>
        private void UpdateVisibility()
        {
            mIsVisible.Value = mCurrentState.IsVisible;
        }

        /// <summary>
        /// Updates the Text by resolving its localised Id.
        /// </summary>
        private void UpdateText()
        {
            var statusValues = GetStatusValues(mCurrentState.StatusValueIds);

            // Status values are passed in the order of StatusValueIds, which must match the
            // placeholders of the text.
            mCurrentText.Value = LocalizationManager.Translate(mCurrentState.TextId, statusValues);
        }

        /// <summary>
        /// Gets stateComponent information (gameworld stats) of the current state.
        /// </summary>
        /// <param name="ids">Ids to resolve.</param>
        /// <returns>Array of values of the currentState's components.</returns>
        private object[] GetStatusValues(List<int> ids)
        {
            // An empty id list gives an empty array, so the text is translated without arguments.
            var result = new object[ids.Count];
            for (int i = 0; i < ids.Count; i++)
            {
                var id = ids[i];
                // Missing ids read as 0, and values are truncated to int, so 2.7 shows as 2.
                result[i] = (int)mVisualGameworldState.GetByIdOrReturnDefault(id, 0);
            }
            return result;
        }

        /// <summary>
        /// Resolves the id through the component; the definition it returns is used unchecked.
        /// </summary>
        public void SetCurrentState(int id)
        {
            SetCurrentState(Component.GetState(id));
        }

        /// <summary>
        /// Sets the BattleObjectiveStateDefinition as new current state.
        /// Publishes event to update the viewModel.
        /// </summary>
        /// <param name="battleObjectiveStateDefinition">The new current state.</param>
        private void SetCurrentState(IStateDefinition battleObjectiveStateDefinition)
        {
            mCurrentState = (BattleObjectiveStateDefinition)battleObjectiveStateDefinition;
            
            // Text, style and visibility are all refreshed before the event, so subscribers see a
            // consistent objective.
            UpdateText();
            UpdateStyle();
            UpdateVisibility();

            Publish(new ObjectiveStateChangedEvent { StateComponent = Component });
        }
    }
}
