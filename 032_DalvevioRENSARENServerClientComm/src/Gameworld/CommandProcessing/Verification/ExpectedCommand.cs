/*
 * Describes the command a caller expects, as one optional verification per command parameter.
 * Verify reads the matching values from a CommandVerificationContext and passes only if every
 * verification that is set accepts its value. The two event-name strings are stored for callers;
 * nothing here reads them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class ExpectedCommand
    {
        public IVerification<int> SkillIdVerification { get; set; }
        public IVerification<ITriggerActivityContext> TriggerActivityContextVerification { get; set; }
        public IVerification<Entity> SourceEntityVerification { get; set; }
        public IVerification<Entity> ExecutingEntityVerification { get; set; }
        public IVerification<Entity> TargetEntityVerification { get; set; }
        public IVerification<int> TargetAreaVerification { get; set; }
        public IVerification<IntVector2D> TargetPositionVerification { get; set; }
        public string GoalomatEventCommandExecuted { get; set; }
        public string GoalomatEventWrongCommand { get; set; }

        /// <summary>
        /// A null verification means that parameter is not checked and always passes.
        /// </summary>
        private static bool Verify<T>(IVerification<T> verification, T value, VerificationContext context)
        {
            return verification == null || verification.Verify(value, context);
        }

        /// <summary>
        /// Checks run in this fixed order and stop at the first failure, so later verifications are
        /// not called. If every verification is null, any command matches.
        /// </summary>
        public bool Verify(CommandVerificationContext context)
        {
            return Verify(SkillIdVerification, context.SkillId, context.VerificationContext) &&
                   Verify(TriggerActivityContextVerification, context.TriggerActivityContext, context.VerificationContext) &&
                   Verify(SourceEntityVerification, context.SourceEntity, context.VerificationContext) &&
                   Verify(ExecutingEntityVerification, context.ExecutingEntity, context.VerificationContext) &&
                   Verify(TargetEntityVerification, context.TargetEntity, context.VerificationContext) &&
                   Verify(TargetAreaVerification, context.TargetAreaId, context.VerificationContext) &&
                   Verify(TargetPositionVerification, context.TargetPosition, context.VerificationContext);
        }
    }
}
