namespace RENSAREN.Client.ViewModels
{
    using Mission.State;

    using Dalvevio.Unity.NGUI.DataBinding;

    using Visualization;

    /// <summary>
    /// Binding class for CharacterVisualState in the V_CharacterInfo UI.
    /// </summary>
    public class CharacterBattleViewModel : ICharacterSceneTypeViewModel
    {
        /// <summary>
        /// Initialize observable member variables from the CharacterVisualState.
        /// </summary>
        /// <param name="visualEntity">Reference to visualized character.</param>
        public void Initialize(ISkillVisualEntity visualEntity)
        {
            // The observables stay null when the component is missing, so binders must handle a
            // null value.
            if (visualEntity.Entity.TryGetComponent(out CharacterVisualStateComponent component))
            {
                ActionPoints = component.StandardActions;
                MaxActionPoints = component.MaxStandardActions;
                // Only the battle view model exposes rage points.
                RagePoints = component.CurrentRage;
            }
        }

        public ActionTypes ActionPointsType => ActionTypes.Standard;

        /// <summary>
        /// How many ActionPoints the character currently has.
        /// </summary>
        public IObservableValue<int> ActionPoints { get; private set; }

        /// <summary>
        /// How many ActionPoints the character can maximally have with the current skill configurationv.
        /// </summary>
        public IObservableValue<int> MaxActionPoints { get; private set; }

        /// <summary>
        /// How many rage points the character currently has.
        /// </summary>
        public IObservableValue<int> RagePoints { get; private set; }
    }
}
