/*
 * Result that holds a prebuilt status value modification for its target and adds no behavior
 * beyond the base result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class FixedStatusValueModificationResult : ACalculationResult
	{
		private readonly StatusValueModification mModification;

		public FixedStatusValueModificationResult(Entity target, StatusValueModification modification) : base(target)
		{
			this.mModification = modification;
		}
	}
}
