using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// Dry run of an area skill from one anchor: the entities it affects, the cells of its area
    /// and whether the run succeeded. The areas are kept even when it did not.
    /// </summary>
    public class AoESkillEvaluationResult : SkillEvaluationResult
    {
        public IEnumerable<IntVector2D> AreaOfEffect { get; private set; }
        public bool WasRunSuccessfully { get; private set; }

        public AoESkillEvaluationResult(IEnumerable<IVisualEntity> affectedEntities, IEnumerable<IntVector2D> areaOfEffect, ICellPositionSet attackPatternArea, bool wasRunSuccessfully)
            : base(affectedEntities, attackPatternArea)
        {
            AreaOfEffect = areaOfEffect;
            WasRunSuccessfully = wasRunSuccessfully;
        }
    }
}
