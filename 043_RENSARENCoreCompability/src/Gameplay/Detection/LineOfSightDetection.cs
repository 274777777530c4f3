/*
 * Answers a line-of-sight query by having the factory create a result calculation keyed on the
 * target point, then letting the line calculation walk from the start and fill it; the walk's
 * result is returned as is.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Gameplay.Detection
{
	public class LineOfSightDetection : ILineOfSightDetection
	{
		private readonly ILineOfSightCalculation mCalculation;
		private readonly ILineOfSightResultCalculationFactory mResultCalculationFactory;

		public LineOfSightDetection(ILineOfSightCalculation calculation, ILineOfSightResultCalculationFactory resultCalculationFactory)
		{
			mCalculation = calculation;
			mResultCalculationFactory = resultCalculationFactory;
		}

		public ILineOfSightResult Detect(IntVector2D from, IntVector2D to)
		{
			return mCalculation.Execute(from, to, mResultCalculationFactory.Create(to));
		}
	}
}
