/*
 * Builds AI skill actions for an entity and hands each the shared communication target and dry
 * runner. Each action is also given the random number generator's seeds as read at creation time.
 * The meta methods place every action at IntVector2D.Zero with the null trigger context. The
 * ordinary methods use the entity's own grid position, or a target position and context supplied
 * by the caller. End-turn requests choose between the active and passive end-turn classes.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    public class AISkillActionFactory : IAISkillActionFactory, IAIMetaSkillActionFactory
    {
        private readonly IActivitySystemDryRunner mActivitySystemDryRunner;
        private readonly IGameworldCommunicationTarget mCommunicationTarget;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public AISkillActionFactory(IGameworldCommunicationTarget communicationTarget, IActivitySystemDryRunner activitySystemDryRunner, IRandomNumberGenerator randomNumberGenerator)
        {
            mActivitySystemDryRunner = activitySystemDryRunner;
            mRandomNumberGenerator = randomNumberGenerator;
            mCommunicationTarget = communicationTarget;
        }

        // => IAIMetaSkillActionFactory

        public IAISkillAction CreateMetaEndTurnSkillAction(Entity entity)
        {
            // CurrentSeeds is read when the action is created, not when it is later executed.
            return new AIEndTurnPassiveAction(entity, IntVector2D.Zero, mCommunicationTarget, mActivitySystemDryRunner, mRandomNumberGenerator.CurrentSeeds);
        }

        public IAISkillAction CreateMetaMoveSkillAction(Entity entity, Entity targetNode)
        {
            // Uses the fixed skill ID 600 and passes the target node as the target entity. Unlike
            // CreateMetaAISkillAction, the caller cannot choose the skill.
            return new AISkillAction(entity, 600, NullTriggerActivityContext.Instance, IntVector2D.Zero, mCommunicationTarget, targetNode, mActivitySystemDryRunner, mRandomNumberGenerator.CurrentSeeds);
        }

        public IAISkillAction CreateMetaAISkillAction(Entity entity, int skillId, Entity targetEntity)
        {
            return new AISkillAction(entity, skillId, NullTriggerActivityContext.Instance, IntVector2D.Zero, mCommunicationTarget, targetEntity, mActivitySystemDryRunner, mRandomNumberGenerator.CurrentSeeds);
        }

        // => IAISkillActionFactory
        public IAISkillAction CreateEndTurnSkillAction(Entity entity, bool active = false)
        {
            // The active parameter defaults to false, so callers that omit it get the passive
            // class. Both branches take the position from entity.GetAgentGridPosition().
            if (active)
                return new AIEndTurnActiveAction(entity, entity.GetAgentGridPosition(), mCommunicationTarget, mActivitySystemDryRunner,
                    mRandomNumberGenerator.CurrentSeeds);
            return new AIEndTurnPassiveAction(entity, entity.GetAgentGridPosition(), mCommunicationTarget, mActivitySystemDryRunner,
                mRandomNumberGenerator.CurrentSeeds);
        }

        public IAISkillAction CreateAISkillAction(Entity entity, int skillId, ITriggerActivityContext activityContext,
            IntVector2D targetPosition, Entity targetEntity)
        {
            // Unlike the meta methods, the caller supplies both the trigger context and the target
            // position.
            return new AISkillAction(entity, skillId, activityContext, targetPosition, mCommunicationTarget, targetEntity, mActivitySystemDryRunner, mRandomNumberGenerator.CurrentSeeds);
        }
    }
}
