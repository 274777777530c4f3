using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    /// <summary>
    /// Holds one skill with its actor, grid position, optional target entity and seed package. It
    /// can run that skill through the communication target or evaluate it through the dry runner.
    /// Execute and DryRun use the same stored values but not all of them: Execute passes the stored
    /// trigger context and the seeds. DryRun always uses the null trigger context and passes no
    /// seeds.
    /// </summary>
    public abstract class ASingleSkillAction : IAISkillAction
    {
        private readonly IGameworldCommunicationTarget mCommunicationAdapter;
        private readonly Entity mEntity;
        private readonly IntVector2D mGridPosition;
        private readonly int mSkillId;
        private readonly Entity mTargetEntity;
        /// <summary>
        /// Protected, unlike the other fields, so subclasses can read the seeds.
        /// </summary>
        protected readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage SeedPackage;
        private IActivitySystemDryRunner mActivitySystemDryRunner;
        private ITriggerActivityContext mATriggerActivityContext;

        protected ASingleSkillAction(Entity entity, int skillId, ITriggerActivityContext activityContext,
            IntVector2D gridPosition, IGameworldCommunicationTarget communicationAdapter, Entity targetEntity,
            IActivitySystemDryRunner activitySystemDryRunner, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seedPackage)
        {
            mATriggerActivityContext = activityContext;
            mActivitySystemDryRunner = activitySystemDryRunner;
            mCommunicationAdapter = communicationAdapter;
            mTargetEntity = targetEntity;
            mEntity = entity;
            mSkillId = skillId;
            mGridPosition = gridPosition;
            SeedPackage = seedPackage;
        }

        public void Execute()
        {
            // Passes the entity's Id rather than the entity, and splits the grid position into X
            // and Y. The null and zero arguments are the same for every single skill action.
            mCommunicationAdapter.ActivateActiveSkill(mSkillId, mATriggerActivityContext, mEntity.Id, mGridPosition.X, mGridPosition.Y, mTargetEntity, null, 0, SeedPackage, 0);
        }

        public ActivityEvaluationResult DryRun()
        {
            // The context given at construction is not used here, only by Execute, and the seed
            // package is not passed.
            return mActivitySystemDryRunner.DryRunActivity(mSkillId, NullTriggerActivityContext.Instance, mEntity, mGridPosition, mTargetEntity, null, 0);
        }

        public bool DryRunSucceeds()
        {
            // Each call performs a new dry run, so calling DryRunSucceeds and then DryRun
            // evaluates the skill twice.
            return DryRun().SkillWasSuccessful;
        }

        public override string ToString()
        {
            // Shows the skill by its short property name from GameLogicIDs, followed by the target
            // position and the entity.
            return $"SkillAction({GameLogicIDs.GetShortPropertyName(mSkillId)}, targetPosition: {mGridPosition}, entity: {mEntity})";
        }
    }
}
