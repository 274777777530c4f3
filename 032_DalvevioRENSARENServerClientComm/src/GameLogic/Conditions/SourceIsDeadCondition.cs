/*
 * Source condition that reports whether the source agent is dead, as IsAgentDead decides.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class SourceIsDeadCondition : ASourceCondition
	{
		public SourceIsDeadCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(ActivityParameters context)
		{
			return context.Source.IsAgentDead();
		}
	}
}
