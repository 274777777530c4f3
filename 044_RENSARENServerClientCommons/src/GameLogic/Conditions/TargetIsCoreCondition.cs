/*
 * Checks whether the activity's target, resolved by the target adapter of the base class, is an
 * entity that has a CoreComponent.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsCoreCondition : ATargetCondition
    {
        public TargetIsCoreCondition()
            : base(0xE0000)
        {
        }

        protected override bool IsFulfilledBy(IIdentifiableComposite composite, IEntitySystem entitySystem)
        {
            // The indexer maps the composite to its entity before the component check.
            return entitySystem.HasComponent<CoreComponent>(entitySystem[composite]);
        }
    }
}
