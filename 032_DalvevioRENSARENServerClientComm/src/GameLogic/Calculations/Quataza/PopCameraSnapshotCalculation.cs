using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Builds a pop-camera-snapshot result for the source, letting numbers in the trigger context
	/// override the move, zoom and rotation flags of SnapshotConfig.
	/// </summary>
	public class PopCameraSnapshotCalculation : ASharedEntityCalculation
	{
		public bool IgnoreSnapshot { get; set; }
		public bool IsInterruptable { get; set; }

		/// <summary>
		/// the distance to the target position at which the popcamera is removed early when isinterruptable is true
		/// </summary>
		public float EarlyExitDistance { get; set; } = 1.0f;
		
		[UsedImplicitly]
		public PopCameraSnapshotCalculation() {}

		/// <summary>
		/// The configured flags. Each run copies them before the context's numbers apply, so a flag
		/// set by one context does not stay set for later runs that do not give that number.
		/// </summary>
		public PopCameraSnapshotConfig SnapshotConfig = new PopCameraSnapshotConfig();

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			ITriggerActivityContext triggerActivityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;
			PopCameraSnapshotConfig snapshotConfig = new PopCameraSnapshotConfig { Move = SnapshotConfig.Move, Zoom = SnapshotConfig.Zoom, Rotation = SnapshotConfig.Rotation };
			if ( triggerActivityContext.HasNumber( ContextEntries.SnapshotMove ) )
			{
				// Any value above zero turns the flag on; zero or a negative value turns it off.
				// For example, 2 gives true and 0 gives false.
				snapshotConfig.Move = triggerActivityContext.GetNumberAsInt( ContextEntries.SnapshotMove ) > 0;
			}
			
			if ( triggerActivityContext.HasNumber( ContextEntries.SnapshotZoom ) )
			{
				snapshotConfig.Zoom = triggerActivityContext.GetNumberAsInt( ContextEntries.SnapshotZoom ) > 0;
			}
			
			if (triggerActivityContext.HasNumber( ContextEntries.SnapshotRotate ))
			{
				snapshotConfig.Rotation = triggerActivityContext.GetNumberAsInt( ContextEntries.SnapshotRotate ) > 0;
			}
			// The result goes to the calculation source, not to the entity this shared calculation
			// is iterating over.
			return new PopCameraSnapshotCalculationResult(
				calculationParameters.Source,
				IgnoreSnapshot,
				snapshotConfig,
				IsInterruptable,
				EarlyExitDistance);
		}
	}
}
