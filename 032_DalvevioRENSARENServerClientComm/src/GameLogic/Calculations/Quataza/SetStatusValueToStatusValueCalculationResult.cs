/*
 * When applied, writes a stored amount as the unmodified value of one status value on the target,
 * and does nothing if the target lacks that status value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetStatusValueToStatusValueCalculationResult : ACalculationResult
	{
		private readonly float mNewValue;
		private readonly int mStatusValue;

		public SetStatusValueToStatusValueCalculationResult( Entity target, int statusValue, float newValue )
			: base( target )
		{
			mStatusValue = statusValue;
			mNewValue = newValue;
		}

		/// <summary>
		/// Control flow always continues, whether or not the value was written, so a missing status
		/// value never stops the chain.
		/// </summary>
		public override ControlFlowResult ApplySingleStateChange( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			if ( Target.HasStatusValue(mStatusValue) )
			{
				gameworldInstance.MetaSystemsContext.StatusValueSystem.SetUnmodifiedValue( Target, mStatusValue, mNewValue );
			}

			return ControlFlowResult.Continue;
		}
	}
}
