/*
 * When applied, binds a listener to its target entity and to the gameworld instance, then starts
 * it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddSkillExecutionListenerCalculationResult : ACalculationResult
    {
		private readonly ISkillExecutionListener mListener;

	    public AddSkillExecutionListenerCalculationResult(Entity entity, ISkillExecutionListener listener) : base(entity)
	    {
			mListener = listener;
		}

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
			// A null listener is skipped. Entity and GamworldInstance are set before Start, so the
			// listener already holds both when it starts.
			if (mListener != null)
			{
				mListener.Entity = Target;
				mListener.GamworldInstance = gameworldInstance;
			    mListener.Start();
            }

            return ControlFlowResult.Continue;
        }
    }
}
