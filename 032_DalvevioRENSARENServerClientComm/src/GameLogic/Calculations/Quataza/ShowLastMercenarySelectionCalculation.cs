/*
 * Creates a result for the given entity whose only effect is a storyboard that selects the last
 * mercenary.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ShowLastMercenarySelectionCalculation : ASharedEntityCalculation
	{
		/// <summary>
		/// Marked as used implicitly because it is invoked without a direct reference in code.
		/// </summary>
		[UsedImplicitly]
		public ShowLastMercenarySelectionCalculation()
		{
		}

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new ShowLastMercenarySelectionCalculationResult(entity);
		}
	}
}
