using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the source entity can see the target entity in its team's field of view.
    /// </summary>
    public class SourceSeesTargetInTeamFieldOfViewCondition : AnEntityCondition
    {
        private IDetectionSystem _mDetectionSystem;

        [UsedImplicitly]
        public SourceSeesTargetInTeamFieldOfViewCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the source entity can see the target entity in its team's field of view.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the source entity can see the target entity in its team's field of view; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // Cached in a field on each call, so the value comes from the last evaluated
            // gameworld.
            _mDetectionSystem = context.GameworldInstance.DetectionSystem;
            // Line of sight evaluator instance to use in this calculation
            ILineOfSightEvaluator los = context.GameworldInstance.LineOfSightEvaluator;

            // Mark entity to use line of sight for evaluation
            context.SourceWorkspace.UsesLineOfSight = true;

            // Get the entities
            Entity target = context.Target;
            Entity source = context.Source;

            // A target the source already detects as theoretically visible passes without the team
            // check.
            if (source.TryGetComponent(out DetectionComponent dc) && dc.TheoreticallyVisibleEntities.Contains(target))
                return true;

            // Check if the source entity has a team component
            if (!source.TryGetComponent(out TeamComponent tc))
                return false;

            // Check if any team member has the target entity in their field of view
            foreach (Entity teamMember in tc.Team.Members)
                if (teamMember.TryGetComponent(out FieldOfViewComponent teamMemberFieldOfView)
                    && teamMemberFieldOfView.VisibleAgents.Contains(target)
                    && _mDetectionSystem.DetectsEntityWithSideSteppingAndMaxViewRange(source, target))
                    return true;

            // Add failed condition detail if the target entity is not in the field of view
            string failedConditionReason = LocalizationManager.Translate("FailedConditions.NoLineOfSight");
            // The failure detail is only added when the team path fails; a missing team component
            // returns false without a detail.
            context.AddFailedConditionDetail(failedConditionReason);

            return false;
        }
    }
}
