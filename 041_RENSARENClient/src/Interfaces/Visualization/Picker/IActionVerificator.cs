/*
 * Checks an intended action for a visual entity and returns an ActionVerificationResult. It covers
 * movement to a cell, area-of-effect skills, standard skills and spawning.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IActionVerificator
    {
        ActionVerificationResult VerifyMovement(IVisualEntity visualEntity, IntVector2D targetPosition);
        /// <summary>
        /// Both area-of-effect overloads take a separate anchor cell in addition to the target, and
        /// the target may be an entity or a cell.
        /// </summary>
        ActionVerificationResult VerifyAreaOfEffectSkill(IVisualEntity visualEntity, IVisualEntity target, IntVector2D anchor, RuntimeSkillData skillData);
        ActionVerificationResult VerifyAreaOfEffectSkill(IVisualEntity visualEntity, IntVector2D position, IntVector2D anchor, RuntimeSkillData skillData);
        /// <summary>
        /// Standard skills are checked against either a target entity or a cell, with no anchor.
        /// </summary>
        ActionVerificationResult VerifyStandardSkill(IVisualEntity visualEntity, IVisualEntity target, RuntimeSkillData skillData);
        ActionVerificationResult VerifyStandardSkill(IVisualEntity visualEntity, IntVector2D position, RuntimeSkillData skillData);
        /// <summary>
        /// Spawn checks take no entity, only the allowed spawn range and the chosen cell.
        /// </summary>
        ActionVerificationResult VerifySpawn(SpawnPositionRange spawnPositionRange, IntVector2D targetPosition);
    }
}
