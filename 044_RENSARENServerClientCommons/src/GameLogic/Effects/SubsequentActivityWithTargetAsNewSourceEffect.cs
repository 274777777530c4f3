/*
 * Queues a SubsequentActivityWithTargetAsNewSource entry for ActivityId on the activity chain
 * workspace, so the follow-up is recorded as that kind rather than a plain subsequent activity.
 * ActivityId is the sole extra serialized member.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SubsequentActivityWithTargetAsNewSourceEffect : AnEffect
	{
		public ulong ActivityId { get; set; }

		public SubsequentActivityWithTargetAsNewSourceEffect() : base(917504UL)
		{
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			// Each application appends one entry, so repeated applications queue the activity
			// repeatedly.
			activityParameters.ActivityChainWorkspace.SubsequentActivities.Add(new SubsequentActivityWithTargetAsNewSource(ActivityId));
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				yield return SerializableMemberUtility.CreateForProperty(this, "ActivityId");
				yield break;
			}
		}
	}
}
