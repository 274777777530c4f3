/*
 * Creates AI world-map agents that all share one skill-action factory, random generator and
 * gameworld. The shared skill-action factory is built once in the constructor from the
 * communication target, the gameworld's activity dry runner and the random generator.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class AIMetaGameplayAgentFactory : IAIMetaGameplayAgentFactory
    {
        readonly IAIMetaSkillActionFactory mAIMetaSkillActionFactory;
        IGameworldInstance mGameworldInstance;
        IRandomNumberGenerator mRandomNumberGenerator;

        public AIMetaGameplayAgentFactory(IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator, IGameworldCommunicationTarget gameworldCommunicationTarget)
        {
            mGameworldInstance = gameworldInstance;
            mRandomNumberGenerator = randomNumberGenerator;

            // Every agent from this factory creates its actions, including end-turn fallbacks,
            // through this single instance.
            mAIMetaSkillActionFactory = new AISkillActionFactory(gameworldCommunicationTarget, gameworldInstance.ActivityDryRunner, randomNumberGenerator);
        }

        public IAIMetaGameplayAgent CreateAgent(Entity entity)
        {
            // The agent's constructor reads the entity's components and sets up its behavior at
            // once, so the entity must already carry them.
            return new AIMetaGameplayAgent(entity, mAIMetaSkillActionFactory, mGameworldInstance, mRandomNumberGenerator);
        }
    }
}
