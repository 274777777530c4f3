/*
 * When logic state changes are applied, looks up a command sequence by id in the static game data.
 * If the id is found, the sequence is handed to the gameworld's expected command sequence
 * controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetCommandSequenceCalculationResult : ACalculationResult
	{
		private readonly int mCommandSequenceId;

		public SetCommandSequenceCalculationResult(Entity target, int commandSequenceId)
			: base(target)
		{
			mCommandSequenceId = commandSequenceId;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			ExpectedCommandSequence expectedCommandSequence;
			// An unknown id is skipped without any message, and processing continues either way.
			if (gameworldInstance.StaticData.GameData.CommandSequences.TryGet(mCommandSequenceId, out expectedCommandSequence))
			{
				var commandSequenceController = gameworldInstance.Get<IExpectedCommandSequenceController>();
				commandSequenceController.AddExpectedCommandSequence(expectedCommandSequence);
			}
			return LogicStateResult.Continue;
		}
	}
}
