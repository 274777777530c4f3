/*
 * Replaces the activity's source with the first entity found whose team differs from the current
 * source's team. The source must carry a TeamComponent, because its team ID is read directly.
 * Entities without a team component never match. When nothing matches, an error is logged and the
 * source becomes null.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class EnemyTeamSelection : ASourceCalculation, IActivityTargetSelection
    {
        public bool IgnoreSource { get; set; }

        [UsedImplicitly]
        public EnemyTeamSelection()
        { }

        [fsIgnore]
        public ActivitySelectionType SelectionType
        {
            get
            {
                return ActivitySelectionType.Self;
            }
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            EntitySystem entitySystem = activityContext.EntitySystem;
            TeamComponent teamComponent = entitySystem.GetComponent<TeamComponent>(activityContext.Source);
            // Which entity comes first depends on the order in which the entity system's query
            // returns entities.
            var possibleTargetEntities = entitySystem.Query( (entity) => IsEntityOfOtherTeam(entitySystem, entity, teamComponent.Team.ID));
            foreach (var possibleTargetEntity in possibleTargetEntities)
            {
                if (IgnoreSource && possibleTargetEntity == activityContext.Source)
                    continue;
                // Overwrites Source instead of adding a target, in line with the Self selection
                // type.
                activityContext.Source = possibleTargetEntity;
                return;
            }

            Logger.Debug.Error("No enemy found");
            activityContext.Source = null;
        }

        private static bool IsEntityOfOtherTeam(EntitySystem entitySystem, Entity entity, int teamId)
        {
            TeamComponent teamComponent;
            return entitySystem.TryGetComponent(entity, out teamComponent) && !(teamComponent.Team.ID == teamId);
        }
    }
}
