/*
 * Holds the outcome of evaluating or running an activity: the entities and positions involved,
 * costs, whether the skill succeeded, why conditions failed, the visualization produced, hit
 * chance modifiers and the noise information. Apart from ToString it has no behavior, and every
 * property is freely settable. OverwatchSystem reads only SkillWasSuccessful from it.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class ActivityEvaluationResult
    {
        /// <summary>
        /// Pairs a failure text with a bark identifier.
        /// </summary>
        public class FailedConditionDetail
        {
            public FailedConditionDetail(string text, string barkIdentifier)
            {
                DetailText = text;
                BarkIdentifier = barkIdentifier;
            }

            public string DetailText { get; set; }
            public string BarkIdentifier { get; set; }
        }

        /// <summary>
        /// Starts as an empty list, so details can be added without a null check. FailedConditions
        /// has no default and stays null until set.
        /// </summary>
        public List<FailedConditionDetail> FailedConditionDetails { get; set; } = new List<FailedConditionDetail>();

        public Entity Source { get; set; }
        public Entity ExecutingEntity { get; set; }
        public Entity Target { get; set; }
        public SourceCalculationWorkspace SourceWorkspace { get; set; }
        public IntVector2D TargetPosition { get; set; }
        /// <summary>
        /// ToString reports this position rather than TargetPosition.
        /// </summary>
        public IntVector2D OriginalTargetPosition { get; set; }
        public ICellPositionSet TargetArea { get; set; }
        public IEnumerable<ICondition<ActivityParameters>> FailedConditions { get; set; }

        public bool SkillWasSuccessful { get; set; }
        public bool SelectionWithinBounds { get; set; }
        public IVisualizationItem Visualization { get; set; }
        public TargetWorkspaces TargetWorkspaces { get; set; }
        public Guid Id { get; set; }
        public int ActivityId { get; set; }
        public string ActivityName { get; set; }
        public ActionCost ActivityCost { get; set; }
        public ActionCost PreviousActivityCosts { get; set; }
        public ILocomotionParameters LocomotionParameters { get; set; }

        public ModificationTextComponent ChanceToHitBoni { get; set; }
        public ModificationTextComponent ChanceToHitMali { get; set; }
        public int TargetAreaId { get; set; }
        /// <summary>
        /// Noise entries grouped by NoiseType; null unless a caller sets it.
        /// </summary>
        public Dictionary <NoiseType, List<NoiseInfo>> NoiseInformation { get; set; }

        /// <summary>
        /// The activity is shown through GameLogicIDs.GetShortPropertyName(ActivityId), not through
        /// ActivityName. Null entities are rendered as empty text by string.Format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}(activity: {1}, wasSuccessful: {2}, source: {3}, executingEntity: {4}, originalTargetPosition: {5}, target: {6})",
                (nameof(ActivityEvaluationResult)),
                GameLogicIDs.GetShortPropertyName(ActivityId),
                SkillWasSuccessful,
                Source,
                ExecutingEntity,
                OriginalTargetPosition,
                Target);
        }
    }
}
