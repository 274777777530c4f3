/*
 * For each target entity, produces a result that sets the status value identified by the integer
 * StatusValue to Value; nothing is read from the entity or the parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	/// <summary>
	/// Sets a status value of an entity to a fixed value.
	/// </summary>
    public class SetStatusValueCalculation : ASharedEntityCalculation
	{
		[UsedImplicitly]
		public SetStatusValueCalculation()
		{ }

		/// <summary>
		/// Identifier of the status value to overwrite, not the value itself.
		/// </summary>
		public int StatusValue { get; set; }
		public float Value { get; set; }

		protected override ICalculationResult GenerateCalculationResult
			(ICalculationParameters calculationParameters, Entity entity)
		{
		    var statusValue = Value;

		    return new SetEntityStatusValueCalculationResult(entity, this.StatusValue, statusValue);

		}

    }
}
