/*
 * Applies a queued ammunition change to the executing entity through the status value system.
 * Depending on the value that change reports, it then queues a bark on the target. The entity
 * whose ammunition changes and the entity that barks are kept separate.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class AmmoCostCalculationResult : ACalculationResult
	{
		private readonly int mDelta;
		private readonly Entity mExecutingEntity;


		public AmmoCostCalculationResult(Entity target, int delta, Entity executingEntity) : base(target)
		{
			this.mDelta = delta;
		    mExecutingEntity = executingEntity;
		}
		/// <inheritdoc />
		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{

			StatusValueModification modification = ModifyExecutingEntityAmmunition(mExecutingEntity,
						gameworldInstance.MetaSystemsContext.
							StatusValueSystem, this.mDelta);
			// Control flow always continues; barks are only queued here, not applied.
			LogicStateResult stateResult = new LogicStateResult() {Result = ControlFlowResult.Continue};
		    // A reported value of 0 queues the out-of-ammo bark with a chance of 100. Any other
		    // value of 3 or less queues the low-on-ammo bark with its configured chance, and
		    // values above 3 queue nothing.
		    if (modification.Value == 0)
		    {
		        stateResult.AddQueued(new BarkCalculationResult(Target, "[level]/MercGenerics/Attack/OutOfAmmo", false, 100));
            }
            else if (modification.Value <= 3)
            {
                stateResult.AddQueued(new BarkCalculationResult(Target, "[level]/MercGenerics/Attack/LowOnAmmo", false, SkillConstants.BarkChances.LowOnAmmo));
            }
            return stateResult;
		}

	    private StatusValueModification ModifyExecutingEntityAmmunition(Entity executingEntity,
	        IStatusValueSystem statusValueSystem, int delta)
	    {
	        return statusValueSystem.ApplyDelta(executingEntity, GameLogicIDs.ItemStatusValues.Ammo, delta);
	    }
    }
}
