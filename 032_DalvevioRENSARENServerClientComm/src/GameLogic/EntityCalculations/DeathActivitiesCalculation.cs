/*
 * Source calculation that, when the source carries a DeathActivitiesComponent, runs each
 * configured activity at the source's grid position with that activity's stored number and string
 * context entries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
	public class DeathActivitiesCalculation : ASourceCalculation
	{
		public DeathActivitiesCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			DeathActivitiesComponent deathActivities;

		    if (activityContext.Source.TryGetComponent(out deathActivities))
		    {
		        // Read once before the loop, so every activity runs at the same position.
		        var targetPosition = EntitySystemExtensions.GetAgentGridPosition(activityContext.Source);

			    foreach (var deathActivity in deathActivities.Activities)
			    {
					var activityContextData = new TriggerActivityContext(deathActivity.NumberContextEntries, deathActivity.StringContextEntries);

					// Passes null for target and executing entity and 0 as area id; only the
					// source and its position anchor the activity.
					activityContext.GameworldInstance.ActivitySystem.RunActivity(deathActivity.ActivityId, activityContextData, activityContext.Source, targetPosition, null, null, 0);
				}
			}
		}
	}
}
