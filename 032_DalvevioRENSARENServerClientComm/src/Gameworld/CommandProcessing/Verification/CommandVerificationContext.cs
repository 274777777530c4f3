/*
 * Holds one issued command's parameters together with the shared verification context, all
 * read-only after construction. ExpectedCommand.Verify hands each property to its matching
 * verification and passes VerificationContext along to every one of them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class CommandVerificationContext
    {
        public int SkillId { get; }
        public ITriggerActivityContext TriggerActivityContext { get; }
        public Entity SourceEntity { get; }
        public IntVector2D TargetPosition { get; }
        public Entity TargetEntity { get; }
        public Entity ExecutingEntity { get; }
        public int TargetAreaId { get; }
        public VerificationContext VerificationContext { get; }

        /// <summary>
        /// Values are stored as given with no checks, so a null target or executing entity reaches
        /// the verifications unchanged.
        /// </summary>
        public CommandVerificationContext(
            int skillId,
            ITriggerActivityContext triggerActivityContext,
            Entity sourceEntity,
            IntVector2D targetPosition,
            Entity targetEntity,
            Entity executingEntity,
            int targetAreaId,
            VerificationContext verificationContext
            )
        {
            SkillId = skillId;
            TriggerActivityContext = triggerActivityContext;
            SourceEntity = sourceEntity;
            TargetPosition = targetPosition;
            TargetEntity = targetEntity;
            ExecutingEntity = executingEntity;
            TargetAreaId = targetAreaId;
            VerificationContext = verificationContext;
        }
    }
}
