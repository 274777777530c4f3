/*
 * Checks player actions against a queue of predefined scripted commands, accepting only what
 * matches the command at the front. Each Verify method first returns a not-ready failure when the
 * queue isn't ready, then compares the action with the front command's type, targets and skill; on
 * a mismatch it logs the cause and returns that command's translated failure text. An empty queue
 * accepts any action. Verifying never changes the queue; ConsumeCurrentAction triggers and removes
 * the front command, and VerifyEndTurn allows ending the turn only once no commands remain.
 */
using System.Linq;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.Visualization.Picker
{
    public class ScriptedActionVerificator : IScriptedActionVerificator
    {
        public ScriptedActionVerificator(IPredefinedCommands commands)
        {
            mCommands = commands;
        }

        /// <summary>
        /// Recounts the sequence with LINQ on each access; VerifyEndTurn reads it twice per call.
        /// </summary>
        public int Count
        {
            get { return mCommands.Count(); }
        }

        public bool CurrentIsMovement
        {
            // The Count check short-circuits, so First is never called on an empty sequence, where
            // it would throw; an empty queue gives false.
            get { return Count > 0 && mCommands.First() is ScriptedMoveCommandData; }
        }

        /// <summary>
        /// Trigger is called while the command is still at the front, then Pop removes it, so the
        /// next Verify call checks the following command.
        /// </summary>
        public void ConsumeCurrentAction()
        {
            mCommands.Trigger();
            mCommands.Pop();
        }

        /// <summary>
        /// Example: with a front move command targeting (3,4), a target of (3,4) gives Value true
        /// and Reason null, while (3,5) gives false with the command's translated
        /// FailedFloatingText.
        /// </summary>
        public ScriptedActionVerificationResult VerifyMovement(IntVector2D targetPosition)
        {
            // Readiness is checked before emptiness, so a queue that isn't ready is rejected even
            // when it holds no commands.
            if (!mCommands.IsReady)
                return CommandNotReadyResult;

            bool isVerified = false;
            string failedReason = null;
            // The as-cast leaves currentMoveCommand null when the front command is of another
            // type; currentCommand keeps the untyped command so its failure text and type name can
            // still be used.
            var currentMoveCommand = mCommands.FirstOrDefaultAotCompatible() as ScriptedMoveCommandData;
            var currentCommand = mCommands.FirstOrDefaultAotCompatible();
            if (mCommands.Any())
            {
                isVerified = currentMoveCommand != null && targetPosition.Equals(currentMoveCommand.TargetPosition);
                // Reason stays null on success; on failure it is read from the front command
                // whatever its type.
                failedReason = isVerified ? null : LocalizationManager.Instance.TranslateText(currentCommand.FailedFloatingText);

                if (!isVerified)
                {
                    if (currentMoveCommand == null)
                        Logger.Debug("Command could not be verified. Wrong Command type. Expected {0}", currentCommand.GetType().ToString());
                    else
                        Logger.Debug("Command could not be verified."
                                     + "TargetPosition={0}({1}",
                                         targetPosition,
                                         currentMoveCommand.TargetPosition);
                }
            }
            else
                isVerified = true;

            // When no commands remain, Value is true and Reason null, so any target is accepted.
            return new ScriptedActionVerificationResult {Value = isVerified, Reason = failedReason};
        }

        /// <summary>
        /// Passes only when the front command is a skill use whose TargetId equals targetEntityId
        /// and whose SkillId, cast to int, equals skillId; e.g. TargetId 12 and SkillId 7 accept
        /// (12, 7) but reject (12, 8) and (13, 7).
        /// </summary>
        public ScriptedActionVerificationResult VerifyAreaOfEffectSkill(int targetEntityId, int skillId)
        {
            if (!mCommands.IsReady)
                return CommandNotReadyResult;

            bool isVerified = false;
            string failedReason = null;
            var currentAttackCommand = mCommands.FirstOrDefaultAotCompatible() as ScriptedUseSkillCommandData;
            var currentCommand = mCommands.FirstOrDefaultAotCompatible();
            if (mCommands.Any())
            {
                isVerified = currentAttackCommand != null && targetEntityId.Equals(currentAttackCommand.TargetId) && skillId.Equals((int) currentAttackCommand.SkillId);
                failedReason = isVerified ? null : LocalizationManager.Instance.TranslateText(currentCommand.FailedFloatingText);

                if (!isVerified)
                {
                    if (currentAttackCommand == null)
                        Logger.Debug("Command could not be verified. Wrong Command type. Expected {0}", currentCommand.GetType().ToString());
                    else
                        Logger.Debug("Command could not be verified."
                                     + "TargetEntity={0}({1}, "
                                     + "Skill={2}({3})",
                                         targetEntityId,
                                         currentAttackCommand.TargetId,
                                         skillId,
                                         currentAttackCommand.SkillId);
                }
            }
            else
                isVerified = true;

            return new ScriptedActionVerificationResult {Value = isVerified, Reason = failedReason};
        }

        public ScriptedActionVerificationResult VerifyAreaOfEffectSkillPosition(IntVector2D targetPosition, int skillId)
        {
            if (!mCommands.IsReady)
                return CommandNotReadyResult;

            bool isVerified = false;
            string failedReason = null;
            var currentAttackCommand = mCommands.FirstOrDefaultAotCompatible() as ScriptedUseSkillCommandData;
            var currentCommand = mCommands.FirstOrDefaultAotCompatible();
            if (mCommands.Any())
            {
                // ContainsPosition accepts a match with the command's positions, and the skill id
                // must still agree; the debug log lists all positions joined with slashes.
                isVerified = currentAttackCommand != null && currentAttackCommand.ContainsPosition(targetPosition) && skillId.Equals((int) currentAttackCommand.SkillId);
                failedReason = isVerified ? null : LocalizationManager.Instance.TranslateText(currentCommand.FailedFloatingText);

                if (!isVerified)
                {
                    if (currentAttackCommand == null)
                        Logger.Debug("Command could not be verified. Wrong Command type. Expected {0}", currentCommand.GetType().ToString());
                    else
                        Logger.Debug("Command could not be verified."
                                     + "TargetPosition={0}({1}, "
                                     + "Skill={2}({3})",
                                         targetPosition,
                                         string.Join("/", (from position in currentAttackCommand.Positions select position.ToString()).ToArray()),
                                         skillId,
                                         currentAttackCommand.SkillId);
                }
            }
            else
                isVerified = true;

            return new ScriptedActionVerificationResult {Value = isVerified, Reason = failedReason};
        }
        /// <summary>
        /// Applies the same entity and skill comparison as VerifyAreaOfEffectSkill.
        /// </summary>
        public ScriptedActionVerificationResult VerifyStandardSkill(int targetEntityId, int skillId)
        {
            if (!mCommands.IsReady)
                return CommandNotReadyResult;

            bool isVerified = false;
            string failedReason = null;
            var currentAttackCommand = mCommands.FirstOrDefaultAotCompatible() as ScriptedUseSkillCommandData;
            var currentCommand = mCommands.FirstOrDefaultAotCompatible();
            if (mCommands.Any())
            {
                isVerified = currentAttackCommand != null && targetEntityId.Equals(currentAttackCommand.TargetId) && skillId.Equals((int) currentAttackCommand.SkillId);
                failedReason = isVerified ? null : LocalizationManager.Instance.TranslateText(currentCommand.FailedFloatingText);

                if (!isVerified)
                {
                    if (currentAttackCommand == null)
                        Logger.Debug("Command could not be verified. Wrong Command type. Expected {0}", currentCommand.GetType().ToString());
                    else
                        Logger.Debug("Command could not be verified."
                                     + "TargetEntity={0}({1}, "
                                     + "Skill={2}({3})",
                                         targetEntityId,
                                         currentAttackCommand.TargetId,
                                         skillId,
                                         currentAttackCommand.SkillId);
                }
            }
            else
                isVerified = true;

            return new ScriptedActionVerificationResult {Value = isVerified, Reason = failedReason};
        }

        /// <summary>
        /// Applies the same position and skill comparison as VerifyAreaOfEffectSkillPosition.
        /// </summary>
        public ScriptedActionVerificationResult VerifyStandardSkillPosition(IntVector2D targetPosition, int skillId)
        {
            if (!mCommands.IsReady)
                return CommandNotReadyResult;

            bool isVerified = false;
            string failedReason = null;
            var currentAttackCommand = mCommands.FirstOrDefaultAotCompatible() as ScriptedUseSkillCommandData;
            var currentCommand = mCommands.FirstOrDefaultAotCompatible();
            if (mCommands.Any())
            {
                isVerified= currentAttackCommand != null && currentAttackCommand.ContainsPosition(targetPosition) && skillId.Equals((int)currentAttackCommand.SkillId);
                failedReason = isVerified ? null : LocalizationManager.Instance.TranslateText(currentCommand.FailedFloatingText);

                if (!isVerified)
                {
                    if (currentAttackCommand == null)
                        Logger.Debug("Command could not be verified. Wrong Command type. Expected {0}", currentCommand.GetType().ToString());
                    else
                        Logger.Debug("Command could not be verified."
                                     + "TargetPosition={0}({1}, "
                                     + "Skill={2}({3})",
                                         targetPosition,
                                         string.Join("/", (from position in currentAttackCommand.Positions select position.ToString()).ToArray()),
                                         skillId,
                                         currentAttackCommand.SkillId);
                }
            }
            else
                isVerified = true;

            return new ScriptedActionVerificationResult { Value = isVerified, Reason = failedReason };
        }

        /// <summary>
        /// Builds a new result and translates the key on every access, always with Value false.
        /// </summary>
        private static ScriptedActionVerificationResult CommandNotReadyResult
        {
            get
            {
                return new ScriptedActionVerificationResult{Reason = LocalizationManager.Instance.TranslateText("Challenge_CommandNotReady"), Value = false};
            }
        }

        /// <summary>
        /// Does not consult IsReady. Passes only with zero commands left, then with an empty-string
        /// Reason rather than the null the Verify methods use; otherwise the Reason is the
        /// translated pending-commands text.
        /// </summary>
        public ScriptedActionVerificationResult VerifyEndTurn()
        {
            return new ScriptedActionVerificationResult { Value = Count <= 0, Reason = Count > 0 ? LocalizationManager.Instance.TranslateText("Challenge_EndTurn_PendingCommands") : string.Empty };
        }

        /// <summary>
        /// Every member reads or changes this one command queue, passed in at construction.
        /// </summary>
        private readonly IPredefinedCommands mCommands;
    }
}
