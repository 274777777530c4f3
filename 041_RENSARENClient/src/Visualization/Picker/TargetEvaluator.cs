/*
 * Works out which entities a skill can reach, and what area it covers, by dry-running the skill
 * instead of executing it. EvaluateSkill dry-runs the skill against every entity in the registry,
 * keeps the entities whose run succeeded, and takes the first non-empty attack pattern area.
 * EvaluateAoESkill dry-runs once at an anchor cell and reads the affected entities, the effect
 * cells, the pattern area and the success flag out of that single result.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    using IVisualEntityRegistry = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntityRegistry;
    public class TargetEvaluator : Interfaces.Visualization.Picker.ITargetEvaluator
    {
        private readonly IVisualEntityRegistry mVisualEntitySource;

        public TargetEvaluator(IVisualEntityRegistry visualEntitySource)
        {
            mVisualEntitySource = visualEntitySource;
        }

        public SkillEvaluationResult EvaluateSkill(IVisualEntity activeEntity, RuntimeSkillData skill)
        {
            // A single cache is shared by all dry runs of this evaluation, and it is discarded
            // afterwards.
            var calculationCache = new CalculationCache();

            var tmpResults = mVisualEntitySource
                .Select(agent => new { Agent = agent, ActivityResult = skill.Dryrun(activeEntity.ID, agent.ID, calculationCache) })
                .ToArray();

            // This stays lazy, but it only filters the stored array, so enumerating it again does
            // not repeat any dry runs.
            var potentialTargets = tmpResults.Where(result => result.ActivityResult.Feedback.WasRunSuccessfully).Select(result => result.Agent);

            // The pattern area is taken from any result, including failed runs. The first
            // non-empty area wins, and if there is none, the result is CellPositionSet.Empty
            // rather than null.
            var patternArea = tmpResults.Select(result => new ActivityResultReader(result.ActivityResult).ExtractAttackPatternArea()).Where(area => !area.IsEmpty).FirstOrDefaultAotCompatible()
                              ?? CellPositionSet.Empty;

            return new SkillEvaluationResult(potentialTargets, patternArea);
        }

        public AoESkillEvaluationResult EvaluateAoESkill(IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D anchorPosition)
        {
            var activityResult = skill.Dryrun(activeEntity.ID, anchorPosition);
            var actionResultReader = new ActivityResultReader(activityResult);

            // The IDs are mapped through the registry indexer lazily, so each lookup happens when
            // the caller enumerates the sequence, not at this point.
            var affectedEntityIds = actionResultReader.ExtractAreaOfEffectAffections().Select(id => mVisualEntitySource[id]);
            var aoeCells = actionResultReader.ExtractAreaOfEffect();
            var patternArea = actionResultReader.ExtractAttackPatternArea();

            // The areas are returned even when the dry run failed, and the caller decides from the
            // flag whether the skill is usable.
            return new AoESkillEvaluationResult(affectedEntityIds, aoeCells, patternArea, activityResult.Feedback.WasRunSuccessfully);
        }
    }
}
