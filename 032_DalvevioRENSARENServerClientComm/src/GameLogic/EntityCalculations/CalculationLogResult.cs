/*
 * Result that changes no game state and only yields a visualization item carrying a closure that
 * writes the stored message to the default logger at info level.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class CalculationLogResult : ACalculationResult
	{
		private readonly string mLogMessage;

		public CalculationLogResult(Entity target, string logMessage) : base (target)
		{
			this.mLogMessage = logMessage;
		}
        /// <summary>
        /// The message is written when the item's closure is invoked, not when the item is created.
        /// </summary>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return new ActionAsVisualizationItem(() => { Logger.Default.Info(this.mLogMessage); });
        }
    }
}
