using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This effect feedback holds the id of an activity that a spaceship has executed and the effect feedback for execution of that activity.
    /// </summary>
    public class ShipActivityExecutedEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The id of the activity.
        /// </summary>
        /// <returns>the id of the activity.</returns>
        public int ActivityId { get; set; }

        /// <summary>
        /// The effect feedback that holds the data from the activity.
        /// </summary>
        public IEffectFeedback EffectFeedback { get; set; }

        /// <summary>
        /// The id of the ship that has triggered this activity.
        /// </summary>
        /// <returns>the id of the ship that has triggered this activity.</returns>
        public int ShipId { get; private set; }
        
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ShipActivityExecutedEffectFeedback(int activityId, IEffectFeedback effectFeedback, int shipId)
        {
            // The base constructor runs without an explicit name here, unlike the other effects,
            // which pass one.
            ActivityId = activityId;
            EffectFeedback = effectFeedback;
            ShipId = shipId;
        }

        /// <summary>
        /// The body is empty, so visitors never see this effect, including the nested effect
        /// feedback it carries.
        /// </summary>
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
        }
    }
}
