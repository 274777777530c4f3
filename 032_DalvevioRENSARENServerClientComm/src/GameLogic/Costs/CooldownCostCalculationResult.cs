/*
 * Queued result that, when applied, raises the cooldown of one activity on the target by a number
 * of rounds through the gameworld's cooldown system; control flow always continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    /// <summary>
    /// Result of the cooldown costs.
    /// </summary>
    /// <see cref="ACalculationResult" />
    public class CooldownCostCalculationResult : ACalculationResult
    {
        /// <summary>
        /// The activity whose cooldown is raised and the rounds added to it, both fixed at
        /// construction.
        /// </summary>
        private readonly int mActivityId;
        private readonly int mCooldown;

        public CooldownCostCalculationResult(Entity target, int activityId, int cooldown) : base(target)
        {
            mActivityId = activityId;
            mCooldown = cooldown;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
                                                                 IGameworldInstance gameworldInstance)
        {
            gameworldInstance.CooldownSystem.IncreaseCooldownFromCosts(Target, mActivityId, mCooldown);
            return ControlFlowResult.Continue;
        }
    }
}
