/*
 * Highlights each available target of a skill by marking the grid cells that target blocks,
 * limited to cells inside the attack pattern area. It serves both ordinary and area-of-effect
 * skill selection: both entry points pull the same three values from their parameters and share
 * one private routine. Each marker is registered for hover with its target entity, and cores get a
 * prefab path with a "_core" suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AvailableTargetVisualizer : IAttackRangeVisualizationPart, IAoESkillSelectionVisualizationPart
    {
        private readonly ICellVisualization mCellVisualization;
        private readonly IAgentPropertyQuery mAgentQuery;

        public AvailableTargetVisualizer(ICellVisualization cellVisualization, IAgentPropertyQuery agentQuery)
        {
            mCellVisualization = cellVisualization;
            mAgentQuery = agentQuery;
        }

        public void Visualize(SkillSelectionVisualizationParameters visualizationParameters)
        {
            Visualize(visualizationParameters.SkillEvaluationResult.AvailableTargets,
                      visualizationParameters.SkillEvaluationResult.AttackPatternArea,
                      visualizationParameters.Skill);
        }

        public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
        {
            Visualize(visualizationParameters.SkillEvaluationResult.AvailableTargets,
                      visualizationParameters.SkillEvaluationResult.AttackPatternArea,
                      visualizationParameters.Skill);
        }

        /// <summary>
        /// Clears all earlier markers first, so only the current target set is shown.
        /// </summary>
        private void Visualize(IEnumerable<IVisualEntity> availableTargets, ICellPositionSet attackPatternArea, RuntimeSkillData skill)
        {
            mCellVisualization.ClearAll();
            foreach (var availableTarget in availableTargets)
                ShowPrefab(availableTarget, attackPatternArea,
                           GetAvailableTargetPrefab(skill, availableTarget));
        }

        /// <summary>
        /// Cells the entity blocks outside the attack pattern get no marker. Example: a target
        /// blocking (4,4) and (4,5), with only (4,4) in the pattern, gets one marker.
        /// </summary>
        private void ShowPrefab(IVisualEntity entity, ICellPositionSet attackPatternArea, VisualizationPrefab prefab)
        {
            mAgentQuery
                .GetBlockedGridPositions(entity.ID)
                .Where(attackPatternArea.Contains)
                .Apply(p => mCellVisualization.ShowPrefab(p, prefab, entity));
        }

        /// <summary>
        /// Example: an AvailableTargetPrefab of "x" becomes "x_core" for a VisualCore and stays "x"
        /// for any other entity.
        /// </summary>
        private static VisualizationPrefab GetAvailableTargetPrefab(RuntimeSkillData skill, IVisualEntity availableTarget)
        {
            var isCore = availableTarget is VisualCore ? "_core" : string.Empty;
            return CreateSkillCellVisualizationPrefab(skill.AvailableTargetPrefab + isCore);
        }

        /// <summary>
        /// Uses group "agentselection" with offset 0.05, so target markers take their own slot on
        /// each cell.
        /// </summary>
        private static VisualizationPrefab CreateSkillCellVisualizationPrefab(string path)
        {
            return new VisualizationPrefab(path, 0.05f, "agentselection");
        }

        public void Clear()
        {
            mCellVisualization.ClearAll();
        }

        public void Dispose()
        {
            mCellVisualization.ClearAll();
        }
    }
}
