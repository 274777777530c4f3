using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Wait for animation event calculation result class.
    /// </summary>
    /// <seealso cref="ACalculationResult" />
    public class WaitForAnimationEventCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Event name.
        /// </summary>
        private readonly string mEventName;

        /// <summary>
        /// should this calculation subscribe the event
        /// </summary>
        private bool mRegisterInConstructor;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitForAnimationEventCalculationResult"/> class.
        /// </summary>
        /// <param name="entity">
        /// The entity waiting for an animation event.
        /// </param>
        /// <param name="eventName">
        /// The event name.
        /// </param>
        /// <param name="registerInConstructor">
        /// should this calculation subscribe the event
        /// </param>
        public WaitForAnimationEventCalculationResult(Entity entity, string eventName, bool registerInConstructor = true) : base(entity)
        {
            // The event name is stored as given. The visualization factory matches it against the
            // animation events.
            mEventName = eventName;
            // This flag is forwarded to the visualization item and decides whether the item
            // subscribes to the event itself.
            mRegisterInConstructor = registerInConstructor;
        }

        /// <summary>
        /// Creates the visualization item.
        /// </summary>
        /// <returns>A visualization item based on this calculation result.</returns>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The wait exists only in the visualization. This result has no logic state change.
            return visualizationItemFactory.CreateWaitForAnimationEvent(Target, mEventName, mRegisterInConstructor);
        }
    }
}
