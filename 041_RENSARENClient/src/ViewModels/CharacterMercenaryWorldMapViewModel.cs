namespace RENSAREN.Client.ViewModels
{
    using Mission.State;

    using Dalvevio.Unity.NGUI.DataBinding;

    using Visualization;

    /// <summary>
    /// Binding class for CharacterVisualState in the V_CharacterInfo UI.
    /// </summary>
    public class CharacterMercenaryWorldMapViewModel : ICharacterSceneTypeViewModel
    {
        /// <summary>
        /// Initialize observable member variables from the CharacterVisualState.
        /// </summary>
        /// <param name="visualEntity">Reference to visualized character.</param>
        public void Initialize(ISkillVisualEntity visualEntity)
        {
            // Uses resting actions rather than standard ones; RagePoints is never assigned and
            // stays null.
            if (visualEntity.Entity.TryGetComponent(out CharacterVisualStateComponent component))
            {
                // Resting action points are shown in the world map mercenary view.
                ActionPoints = component.RestingActions;
                MaxActionPoints = component.MaxRestingActions;
            }
        }

        public ActionTypes ActionPointsType => ActionTypes.Resting;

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
