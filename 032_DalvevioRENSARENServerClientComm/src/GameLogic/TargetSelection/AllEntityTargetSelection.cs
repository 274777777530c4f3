/*
 * Target selection that adds every positioned entity in the entity system that passes
 * TargetSelectionCondition to the activity's targets. Entities whose gameplay properties mark them
 * as ignored in target selection are skipped before the condition is evaluated.
 */
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class AllEntityTargetSelection : ASourceCalculation, IActivityTargetSelection
    {
        public IEntityCondition TargetSelectionCondition { get; set; }

        public bool IgnoreTargetsOffGrid = true;

        public AllEntityTargetSelection()
        {
            // Defaults to TrueCondition, so every positioned entity qualifies until another
            // condition is assigned; a null condition also accepts all.
            this.TargetSelectionCondition = new TrueCondition();
        }

        [UsedImplicitly]
        public AllEntityTargetSelection(bool ignoreTragetsOffGrid)
        {
            this.TargetSelectionCondition = new TrueCondition();
            this.IgnoreTargetsOffGrid = ignoreTragetsOffGrid;
        }

        [fsIgnore]
        public ActivitySelectionType SelectionType
        {
            get
            {
                return ActivitySelectionType.Target;
            }
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            EntitySystem entitySystem = activityContext.EntitySystem;
            foreach (Entity entity in entitySystem.GetEntitiesWithComponent<IPositionComponent>())
            {
                GameplayPropertiesComponent gameplayPropertiesComponent;
                if (entity.TryGetComponent(out gameplayPropertiesComponent) && gameplayPropertiesComponent.IgnoredInTargetSelection)
                    continue;
                // The condition is evaluated per entity, with parameters built from that entity
                // and the activity context.
                if (this.TargetSelectionCondition == null || this.TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)))
                {
                    activityContext.AddTarget(entity);
                }

            }
        }
    }
}
