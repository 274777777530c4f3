/*
 * Target selection that adds every entity on the source's team to the activity's targets. ApplyTo
 * reads the source's team id and queries all entities whose TeamComponent carries that id. It can
 * optionally leave the source itself out.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class OwnTeamSelection : ASourceCalculation, IActivityTargetSelection
	{
		public bool IgnoreSource { get; set; }

		[UsedImplicitly]
		public OwnTeamSelection()
		{
		}
				
		[fsIgnore]
		public ActivitySelectionType SelectionType => ActivitySelectionType.Self;

		public override void ApplyTo(ActivityParameters activityContext)
		{
			EntitySystem entitySystem = activityContext.EntitySystem;
			// The source must carry a TeamComponent; unlike the candidate entities, it is read
			// with GetComponent rather than checked with TryGetComponent.
			TeamComponent teamComponent = entitySystem.GetComponent<TeamComponent>(activityContext.Source);

			foreach (Entity targetEntity in entitySystem.Query(entity => IsEntityOfSameTeam(entitySystem, entity, teamComponent.Team.ID)))
			{
				// When IgnoreSource is false, every match is added, including the source, since it
				// always shares its own team.
				if (!IgnoreSource || targetEntity != activityContext.Source)
					activityContext.AddTarget(targetEntity);
			}
		}

		private static bool IsEntityOfSameTeam(EntitySystem entitySystem, Entity entity, int teamId)
		{
			if (!entitySystem.TryGetComponent(entity, out TeamComponent teamComponent))
				return false;

			return teamComponent.Team.ID == teamId;
		}
	}
}
