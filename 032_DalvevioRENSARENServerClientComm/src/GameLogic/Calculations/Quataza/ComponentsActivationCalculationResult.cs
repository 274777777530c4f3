/*
 * Deactivates or reactivates the components of type T on the target when applied. It does this by
 * delegating to the EntitySystem held in the gameworld's MetaSystemsContext, not the entitySystem
 * argument. The Procedure given at construction decides which call runs, and control flow always
 * continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ComponentsActivationCalculationResult<T> : ACalculationResult where T : IInstantiableComponent
    {
        public enum Procedure
        {
            Reactivate, Deactivate
        }
        private Procedure mProcedure;

        public ComponentsActivationCalculationResult(Entity target, Procedure proc) : base(target)
        {
            mProcedure = proc;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            switch (mProcedure)
            {
                case Procedure.Deactivate:
                    gameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<T>(Target);
                    break;
                // Every value other than Deactivate, which here means Reactivate, leads to
                // reactivation.
                default:
                    gameworldInstance.MetaSystemsContext.EntitySystem.ReactivateComponents<T>(Target);
                    break;
            }
            return LogicStateResult.Continue;
        }
    }
}
