using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Wait for animation event calculation implementation.
    /// </summary>
    /// <seealso cref="ASharedEntityCalculation" />
    public class WaitForAnimationEventCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        /// <value>
        /// The name of the event.
        /// </value>
        public string EventName { get; set; }

        /// <summary>
        /// Gets or sets the condition that the requests source must fulfill
        /// </summary>
        /// <value>
        /// The condition.
        /// </value>
        public ISourceCondition SourceCondition { get; set; } = new SceneIsBattleCondition();

        /// <summary>
        /// Gets or sets the condition that the requests source can fulfill
        /// </summary>
        /// <value>
        /// The condition.
        /// </value>
        public IEntityCondition EntityCondition { get; set; } = new SceneIsBattleCondition();

        /// <summary>
        /// should this calculation subscribe the event
        /// </summary>
        /// <value>
        /// generate events
        /// </value>
        public bool RegisterInConstructor { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitForAnimationEventCalculation"/> class.
        /// </summary>
        [UsedImplicitly]
        public WaitForAnimationEventCalculation()
        {
        }
        
        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Activity parameters are checked against the source condition. Every other parameter
            // type is checked against the entity condition. Both conditions default to a
            // battle-scene check.
            if (calculationParameters is ActivityParameters)
            {
                // This cast always succeeds, because the type check above has just passed.
                var sourceCondition = calculationParameters as ActivityParameters;
                // Returning null produces no result, so no wait is queued when the condition
                // fails.
                if (!SourceCondition.IsFulfilledBy(sourceCondition))
                    return null;
            }
            else
            {
                // The cast yields null for any other parameter type. That null is passed on to the
                // entity condition.
                var entityCondition = calculationParameters as EntityCalculationParameters;
                if (!EntityCondition.IsFulfilledBy(entityCondition))
                    return null;
            }

            // The event name and the registration flag are copied into the result at generation
            // time.
            return new WaitForAnimationEventCalculationResult(entity, EventName, RegisterInConstructor);
        }
    }
}
