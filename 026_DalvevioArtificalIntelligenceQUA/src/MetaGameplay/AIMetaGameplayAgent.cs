/*
 * Wraps an entity as a world-map AI agent. On construction it reads the entity's faction and
 * behavior components into a context, gets the behavior from the behavior component and
 * initialises it with this agent. Each turn, ProcessTurn asks the behavior for a skill action. If
 * a dry run of that action fails, it swaps in an end-turn action, so the caller always receives an
 * action that passed its dry run or an end turn.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class AIMetaGameplayAgent : IAIMetaGameplayAgent
    {
        readonly IAIMetaSkillActionFactory mAIMetaSkillActionFactory;
        readonly IGameworldInstance mGameworldInstance;
        readonly MetaSystemsContext mMetaSystemsContext;
        readonly IRandomNumberGenerator mRandomNumberGenerator;

        IAIMetaAgentBehavior mIaiMetaAgentBehavior;

        /// <summary>
        /// The fields must be assigned before InitBehavior, because that method passes the factory,
        /// gameworld and random generator on to the behavior.
        /// </summary>
        public AIMetaGameplayAgent(Entity entity, IAIMetaSkillActionFactory aiMetaSkillActionFactory, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworldInstance = gameworldInstance;
            mRandomNumberGenerator = randomNumberGenerator;
            mMetaSystemsContext = gameworldInstance.MetaSystemsContext;
            mAIMetaSkillActionFactory = aiMetaSkillActionFactory;
            Entity = entity;

            // The order matters: InitBehavior reads AIMetaGameplayAgentComponentContext, which
            // only SetupComponents creates.
            SetupComponents();
            InitBehavior();
        }

        /// <summary>
        /// Public setter: replacing the context after construction does not re-run InitBehavior, so
        /// the behavior already chosen stays in place.
        /// </summary>
        public AIMetaGameplayAgentComponentContext AIMetaGameplayAgentComponentContext { get; set; }
        public Entity Entity { get; }

        public IAISkillAction ProcessTurn(IPlayerTracking playerTracking)
        {
            // The behavior decides using the caller's player tracking, which should be updated for
            // the current turn.
            IAISkillAction skillAction = mIaiMetaAgentBehavior.ProcessTurn(playerTracking);

            if (!skillAction.DryRunSucceeds())
            {
                // The fallback is built for this agent's own entity, so a failed plan still ends
                // the agent's turn.
                skillAction = mAIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(Entity);
            }

            return skillAction;
        }

        private void InitBehavior()
        {
            // The behavior instance comes from the entity's component, so agents whose entities
            // carry different behavior components act differently.
            mIaiMetaAgentBehavior = AIMetaGameplayAgentComponentContext.IaiMetaAgentBehaviorComponent.GetBehavior();
            mIaiMetaAgentBehavior.Init(this, mAIMetaSkillActionFactory, mGameworldInstance, mRandomNumberGenerator);
        }

        private void SetupComponents()
        {
            // Both components are fetched once here, so later changes to the entity's components
            // are not seen by this agent.
            var factionMemberComponent = Entity.GetComponent<FactionMemberComponent>();
            var iaiMetaAgentBehaviorComponent = Entity.GetComponent<IAIMetaAgentBehaviorComponent>();

            AIMetaGameplayAgentComponentContext = new AIMetaGameplayAgentComponentContext()
            {
                FactionMemberComponent = factionMemberComponent,
                IaiMetaAgentBehaviorComponent = iaiMetaAgentBehaviorComponent,
            };
        }
    }
}
