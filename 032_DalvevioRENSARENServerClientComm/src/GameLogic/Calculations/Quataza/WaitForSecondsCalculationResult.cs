using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Wait for seconds calculation result.
	/// </summary>
	public class WaitForSecondsCalculationResult : ACalculationResult
	{
		/// <summary>
		/// Wait time.
		/// </summary>
		private readonly float mWaitTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="WaitForSecondsCalculationResult"/> class.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="waitTime">The wait time.</param>
		public WaitForSecondsCalculationResult(Entity target, float waitTime) : base(target)
		{
			// The time is stored exactly as evaluated. The visualization later decides how a zero
			// or negative value behaves.
			mWaitTime = waitTime;
		}

		/// <summary>
		/// Creates the visualization item.
		/// </summary>
		/// <returns>
		/// A visualization item based on this calculation result.
		/// </returns>
		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// The wait affects only the visualization. It is created with false and null for the
			// factory's other two arguments and changes no logic state.
			return visualizationItemFactory.CreateDelayVisualizationItem(mWaitTime, false, null);
		}
	}
}
