/*
 * Decides from ownership whether the executing entity counts as being on the ground. No executing
 * entity gives false, and an entity without an OwnerComponent gives true. An owned entity gives
 * true only if its owner carries MultiLootIdentifierComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class ExecutingEntityIsAlreadyOnGroundCondition : ASourceCondition, IBaseCondition
    {
        public ExecutingEntityIsAlreadyOnGroundCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var entity = context.ExecutingEntity;
            if (entity == null)
            {
                return false;
            }

            // An entity with no OwnerComponent is treated as not held by anyone, so the condition
            // passes.
            if (!entity.TryGetComponent(out OwnerComponent ownerComponent))
            {
                return true;
            }

            if (ownerComponent.Owner.HasComponent<MultiLootIdentifierComponent>())
            {
                return true;
            }

            return false;
        }
    }
}
