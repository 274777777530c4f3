/*
 * Sets the activity's target position to a trigger's location. The trigger id comes from the
 * trigger activity context. The id is looked up in the environment entity's trigger position
 * component, and the spawn preview's center of gravity is mapped to grid cell coordinates.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Logging;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetTargetPositionFromContextCalculation : ASourceCalculation
	{
		private static readonly IEnumerable<string> sRequiredContextEntries = new string[] { TriggerActivity.ContextEntries.TriggerId };

		public override IEnumerable<string> RequiredContextEntries
		{
			get { return sRequiredContextEntries; }
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			var triggerId = activityParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TriggerId);
			SpawnPreviewInformation data;
			// The environment entity must carry a trigger position component for this lookup.
			if (!activityParameters.EnvironmentEntity.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.ITriggerPositionComponent>().TryGet(triggerId, out data))
			{
				// An unknown trigger id is logged as an error, and the target position keeps its
				// previous value.
				Logger.Default.Error($"{ nameof(SetTargetPositionFromContextCalculation) }.{ nameof(ApplyTo) }(): Couldn't find trigger id '{ triggerId }'");
				return;
			}

			var newPosition = activityParameters.GameworldInstance.RuntimeGrid.MapToCellCoordinates(data.CenterOfGravity);
			activityParameters.TargetPosition =newPosition;
		}
	}
}
