/*
 * Bundles the outcome of evaluating a skill for display: the visual entities it can target and the
 * cell area its attack pattern covers. Both values are fixed at construction because their setters
 * are private.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class SkillEvaluationResult
    {
        public IEnumerable<IVisualEntity> AvailableTargets { get; private set; }
        public ICellPositionSet AttackPatternArea { get; private set; }

        public SkillEvaluationResult(IEnumerable<IVisualEntity> availableTargets, ICellPositionSet attackPatternArea)
        {
            AvailableTargets = availableTargets;
            AttackPatternArea = attackPatternArea;
        }
    }
}
