/*
 * Applying this result asks the gameworld's SkillExecutionSystem to remove the listener with the
 * stored id from the target, then continues control flow.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// ICalculationResult for removing a skill execution listener
    /// </summary>
    public class RemoveSkillExecutionListenerCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Captured at construction. Together with the target entity, it selects which listener is
        /// removed.
        /// </summary>
        private int mId;

        public RemoveSkillExecutionListenerCalculationResult(Entity entity, int id) : base(entity)
        {
            mId = id;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.SkillExecutionSystem.Remove(Target, mId);
            return ControlFlowResult.Continue;
        }
    }
}
