/*
 * Reads two team ids and a relationship id from the trigger activity context. It writes the
 * relationship between those teams straight into the TeamInfoComponent on the environment entity.
 * Unlike the result-queuing calculations, it queues no result, so the change takes effect as soon
 * as ApplyTo runs.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetTeamStanceCalculation : ASourceCalculation
	{
		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return ContextEntries.TeamA;
				yield return ContextEntries.TeamB;
				yield return ContextEntries.TeamRelationship;
			}
		}

		[UsedImplicitly]
		public SetTeamStanceCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			var teamInfoComponent = activityContext.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
			var teamA = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.TeamA);
			var teamB = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.TeamB);
			var relationship = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.TeamRelationship);
			// Single throws InvalidOperationException if no entry in Relationship.All has the
			// given Id, or if more than one does. For example, a context value of 2 selects the
			// one relationship whose Id is 2.
			teamInfoComponent.SetRelationship(teamA, teamB, Relationship.All.Single(r => relationship == r.Id));
		}
	}
}
