/*
 * Spawns an entity into a team, with both taken as integers from the trigger activity context and
 * handed to the base class's AddCharacterSpawnInfoToCalculationResult. The two entries read are
 * exactly the ones declared in RequiredContextEntries.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SpawnIntoTeamFromContextCalculation : ASpawnCalculation
	{
		[FullSerializer.fsIgnore]
		public override IEnumerable<string> RequiredContextEntries { get; } = new string[] { ContextEntries.SpawnableEntity, ContextEntries.TeamA };

		[UsedImplicitly]
		public SpawnIntoTeamFromContextCalculation() { }

		public override void ApplyTo(ActivityParameters activityContext)
		{
			// Both entries are read as ints, and the helper receives the spawnable entity id
			// first, then the team id.
			var spawnableEntityId = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.SpawnableEntity);
			var teamId = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.TeamA);

			AddCharacterSpawnInfoToCalculationResult(activityContext, spawnableEntityId, teamId);
		}
	}
}
