namespace RENSAREN.Client.ViewModels
{
    using Mission.State;

    using Dalvevio.Unity.NGUI.DataBinding;

    using Visualization;

    /// <summary>
    /// Binding class for CharacterVisualState in the V_CharacterInfo UI.
    /// </summary>
    public class CharacterFactionWorldMapViewModel : ICharacterSceneTypeViewModel
    {
        /// <summary>
        /// Initialize observable member variables from the CharacterVisualState.
        /// </summary>
        /// <param name="visualEntity">Reference to visualized character.</param>
        public void Initialize(ISkillVisualEntity visualEntity)
        {
            // Reads the world map agent state, not the character state; RagePoints is never
            // assigned and stays null.
            if (visualEntity.Entity.TryGetComponent(out WorldMapAgentVisualStateComponent component))
            {
                // Standard action points of the world map agent are shown in the faction view.
                ActionPoints = component.StandardActions;
                MaxActionPoints = component.MaxStandardActions;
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
