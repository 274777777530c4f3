/*
 * Queues a follow-up activity, named by ActivityId, onto the activity chain workspace when
 * applied. ActivityId is the only extra serialized member.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SubsequentActivityEffect : AnEffect
	{
		public ulong ActivityId { get; set; }

		public SubsequentActivityEffect() : base(917504UL)
		{
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			// Nothing runs here; the effect only appends to the list, so applying it twice queues
			// two entries.
			activityParameters.ActivityChainWorkspace.SubsequentActivities.Add(new SubsequentActivity(ActivityId));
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
