/*
 * Recomputes an entity's perception in two ordered steps. Applying the state change asks the
 * detection system to update perception for the target and stores the outcome. Creating the
 * visualization item then hands that stored outcome to the factory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdateEntityDetectionCalculationResult : ACalculationResult
	{
		/// <summary>
		/// This field stays null until ApplySingleStateChange runs, so the visualization step
		/// depends on that call coming first.
		/// </summary>
		private PerceptionResult mPerceptionResult;

		public UpdateEntityDetectionCalculationResult( Entity target ) : base( target ) {}

		public override ControlFlowResult ApplySingleStateChange( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			mPerceptionResult = gameworldInstance.DetectionSystem.UpdatePerception( Target );
			return ControlFlowResult.Continue;
		}
		
		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			return visualizationItemFactory.CreateDetectionSystemUpdateItem( mPerceptionResult );
		}
	}
}
