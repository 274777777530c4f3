/*
 * Base for source conditions that pass when the entity chosen for target selection is hostile to
 * the source. IsFulfilledBy returns false if there is no such entity; otherwise it hands that
 * entity, with the context, to a hostile-relationship entity condition held by each instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public abstract class ATargetIsEnemyCondition : ASourceCondition
    {
        private readonly IsHostileTargetRelationshipCondition mIsHostileTargetRelationshipCondition = new IsHostileTargetRelationshipCondition();

        protected ATargetIsEnemyCondition() : base()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var targetEntity = context.EntityForTargetSelection;
            if (targetEntity == null)
                return false;

            return mIsHostileTargetRelationshipCondition.IsFulfilledBy(new EntityCalculationParameters(targetEntity, context));
        }

        protected abstract IntVector2D GetTargetPosition(ActivityParameters context);
    }
}
