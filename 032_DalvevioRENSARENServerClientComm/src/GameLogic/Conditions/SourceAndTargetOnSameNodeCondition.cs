/*
 * Entity condition that passes when the source and the target sit on the same node of a node
 * graph. It compares the NodeId of their NodeGraphPositionComponent.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class SourceAndTargetOnSameNodeCondition : AnEntityCondition
	{
		[UsedImplicitly]
		public SourceAndTargetOnSameNodeCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			NodeGraphPositionComponent sourcePositionComponent;
			// An entity without the component makes the condition return false, so an entity
			// outside the node graph never matches.
			if (!context.Source.TryGetComponent(out sourcePositionComponent))
				return false;
			NodeGraphPositionComponent targetPositionComponent;
			if (!context.Target.TryGetComponent(out targetPositionComponent))
				return false;

			return sourcePositionComponent.NodeId == targetPositionComponent.NodeId;
		}
	}
}
