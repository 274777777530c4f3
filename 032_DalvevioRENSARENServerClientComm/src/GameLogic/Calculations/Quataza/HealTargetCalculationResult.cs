using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using JetBrains.Annotations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// The result of a <see cref="HealTargetCalculation"/> 
    /// </summary>
    public class HealTargetCalculationResult : ACalculationResult
    {
        private readonly float mAmount;
        private readonly int mStatusValueId;

        /// <summary>
        /// Instantiate a new instance;
        /// </summary>
        /// <param name="target">The target to heal</param>
        /// <param name="statusValueId">The status value id on which the heal operation shall be applied</param>
        /// <param name="amount">The amount which shall be healed</param>
        public HealTargetCalculationResult(Entity target, int statusValueId, float amount) : base(target)
        {
            this.mStatusValueId = statusValueId;
            this.mAmount = amount;
        }

        /// <summary>
        /// Shows floating text only for the part of the delta actually applied, cut to an int.
        /// </summary>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult();
            var statusValueResult =
                gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(Target, mStatusValueId, mAmount);
            var value = (int) statusValueResult.Delta;
            
            // A zero or negative delta, such as on a full status value or for a negative amount,
            // shows no text.
            if (value > 0)
            {
                var valuePrefix = $"+{value}";
                var floatingTextVisualization = new FloatingTextCalculationResult(Target, valuePrefix, "Health", false);
                result.AddQueued(floatingTextVisualization);
            }

            return result;
        }
    }
}
