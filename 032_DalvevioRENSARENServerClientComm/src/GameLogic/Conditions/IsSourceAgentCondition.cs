/*
 * Source condition that compares the template reference on the source's TemplateReferenceComponent
 * with the configured AgentID, which defaults to 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class IsSourceAgentCondition
		: ASourceCondition
	{
		public int AgentID { get; set; }

		[UsedImplicitly]
		public IsSourceAgentCondition() : base()
		{
		}

		public override bool IsFulfilledBy(ActivityParameters context)
		{
			return context.Source.GetComponent<TemplateReferenceComponent>().Reference == this.AgentID;
		}

	}
}
