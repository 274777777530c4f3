/*
 * Ends an activity by building the context's current result queue, applying its logic state
 * changes to the entity system and gameworld, and only then turning that same queue into the
 * visual result.
 */
using Dalvevio.GameLogic.Effects;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public class ApplyCalculationResultEffect : IEffect<ActivityParameters>
    {
        public void ApplyTo(ActivityParameters context)
        {
            ICalculationResultQueue calculationResultQueue = context.ResultBuilder.Build();

            //actually change the logic state. Should not happen again on the client
            calculationResultQueue.ApplyLogicStateChanges(context.EntitySystem, context.GameworldInstance);

            // This runs after the state change because results such as
            // AddLastMercenaryToTeamCalculationResult build their visuals from data they store
            // while being applied.
            context.CreateVisualResult(calculationResultQueue);
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
