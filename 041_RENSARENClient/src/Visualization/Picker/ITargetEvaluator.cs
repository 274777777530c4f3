/*
 * Evaluates skill targeting. It lists the available targets for a source, skill and configuration,
 * and produces an activity evaluation result for a source, cell, target and executing entity. It
 * also reports a visual entity's grid cell.
 */
using RENSAREN.Client.Selection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.Client.Visualization.Picker
{
    public interface ITargetEvaluator
    {
        SkillTargetResults<IGenericVisualEntity> GetAvailableTargetResults(IGenericVisualEntity source, SkillDefinition skill, int skillConfiguration);

        /// <summary>
        /// The two GetResult overloads differ only in taking a skill id or an Activity, and in both
        /// targetAreaId defaults to 0.
        /// </summary>
        ActivityEvaluationResult GetResult(int skillId, ITriggerActivityContext triggerActivityContext, Entity source, IntVector2D cellCoordinates, Entity target, Entity executingEntity, int targetAreaId = 0);
        ActivityEvaluationResult GetResult(Activity skill, ITriggerActivityContext triggerActivityContext, Entity source, IntVector2D cellCoordinates, Entity target, Entity executingEntity, int targetAreaId = 0);

        IntVector2D GetEntityPosition(IGenericVisualEntity visualEntity);
    }
}
