/*
 * Creates, for the entity it is handed, a SetSpottedBySourceTeamCalculationResult that pairs the
 * activity's source with that entity. Any effect comes from that result type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetSpottedBySourceTeamCalculation : ASharedEntityCalculation
	{
		public SetSpottedBySourceTeamCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new SetSpottedBySourceTeamCalculationResult( calculationParameters.Source, entity );
		}
	}
}
