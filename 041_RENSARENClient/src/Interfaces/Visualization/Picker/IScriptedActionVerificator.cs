/*
 * Checks actions against a scripted sequence of actions. Count and CurrentIsMovement describe the
 * sequence and its current action, and each Verify method compares a proposed action with it.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IScriptedActionVerificator
    {
        int Count { get; }
        bool CurrentIsMovement { get; }

        /// <summary>
        /// Moves past the current scripted action.
        /// </summary>
        void ConsumeCurrentAction();

        ScriptedActionVerificationResult VerifyMovement(IntVector2D targetPosition);
        /// <summary>
        /// Entity-targeted checks take an int entity id and an int skill id, while the Position
        /// variants take a cell instead of the entity.
        /// </summary>
        ScriptedActionVerificationResult VerifyAreaOfEffectSkill(int targetEntityId, int skillId);
        ScriptedActionVerificationResult VerifyAreaOfEffectSkillPosition(IntVector2D targetPosition, int skillId);
        ScriptedActionVerificationResult VerifyStandardSkill(int targetEntityId, int skillId);
        ScriptedActionVerificationResult VerifyStandardSkillPosition(IntVector2D targetPosition, int skillId);
        ScriptedActionVerificationResult VerifyEndTurn();
    }
}
