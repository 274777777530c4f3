/*
 * Holds a target entity and a ready-to-show alert text until visualization. At that point it hands
 * both to the factory's alert item creator.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.AI
{
    public class StartAlertCalculationResult : ACalculationResult
    {
        public StartAlertCalculationResult(Entity target, string textReference) : base(target) { 
            mTextReference = textReference;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateAlertVisualizationItem(Target, mTextReference);
		}

        /// <summary>
        /// Used exactly as passed in. StartAlertCalculation passes text that is already translated
        /// and has its placeholder filled, so it is not translated again here.
        /// </summary>
        private readonly string mTextReference;
	}
}
