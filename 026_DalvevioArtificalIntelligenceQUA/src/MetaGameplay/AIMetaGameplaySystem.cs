using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// World-map counterpart of the AISystem: during the turn of a computer-controlled faction it
    /// lets one of the faction's agents act per start or continue phase and sends its skill action.
    /// The simulation continues the turn after each command, until no member can act any more.
    /// </summary>
    public class AIMetaGameplaySystem : ITurnPhaseListener, IEventSystemInterest
        , IEventListener<Dalvevio.RENSAREN.ServerClientCommons.Events.EntityDiedEvent>, IEventListener<EntityDespawnedEvent>
    {
        public static bool InfoLogging { get; set; }

        public IAIFactionRepository FactionRepository { get; }

        private readonly IAIMetaGameplayAgentFactory mAIMetaGameplayAgentFactory;
        private readonly Dictionary<Entity, IAIMetaGameplayAgent> mControlledAgentsLookup = new Dictionary<Entity, IAIMetaGameplayAgent>();
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly IWorldMapHintSystem mWorldMapHintSystem;
        private IAIFaction mCurrentAIFaction;
        private IPlayerTracking mPlayerTracking;

        public AIMetaGameplaySystem(IGameworldInstance gameworldInstance, IAIFactionRepository aiFactionRepository, IAIMetaGameplayAgentFactory aiMetaGameplayAgentFactory, IWorldMapHintSystem worldMapHintSystem, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworldInstance = gameworldInstance;
            FactionRepository = aiFactionRepository;
            mAIMetaGameplayAgentFactory = aiMetaGameplayAgentFactory;
            mWorldMapHintSystem = worldMapHintSystem;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        /// <summary>
        /// Only a computer-controlled faction known to the repository becomes the current AI
        /// faction; during any other group's turn the system stays idle.
        /// </summary>
        public void PrepareStartTurn(StartTurnEvent @event)
        {
            mCurrentAIFaction = null;
            var faction = @event.Group as Faction;
            if (faction == null || !faction.IsAIControlled)
                return;

            IAIFaction aiFaction;
            if (!FactionRepository.TryGetValue(faction, out aiFaction))
            {
                Logger.Debug.Warning("AIMetaGameplaySystem.PrepareStartTurn(): No AI faction for {0}", faction);
                return;
            }

            mCurrentAIFaction = aiFaction;

            // The player's world-map entity exists once the world map is set up, so tracking is
            // created at the first AI turn and then kept.
            if (mPlayerTracking == null)
                mPlayerTracking = new PlayerTracking(GetPlayerWorldMapEntity(), mGameworldInstance, mWorldMapHintSystem);

            mCurrentAIFaction.OnPrepareStartTurn();
        }

        public void StartTurn(StartTurnEvent @event)
        {
            // Like the battle AI, the turn is processed as a visualization item, so every listener
            // has seen the phase before the first command is sent.
            mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() => ProcessTurn(@event)));
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
            mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() => ProcessTurn(@event)));
        }

        public void EndTurn(EndTurnEvent @event)
        {
            if (mCurrentAIFaction != null && mCurrentAIFaction.Faction == @event.Group)
                mCurrentAIFaction = null;
        }

        /// <summary>
        /// A dead agent is looked up before removal, so its faction can still be told of the death.
        /// </summary>
        public void On(Dalvevio.RENSAREN.ServerClientCommons.Events.EntityDiedEvent eventData)
        {
            IAIMetaGameplayAgent deadAgent;
            if (!mControlledAgentsLookup.TryGetValue(eventData.Entity, out deadAgent))
                return;

            var aiFaction = FactionRepository.FirstOrDefault(a => a.Contains(deadAgent));
            RemoveAgent(eventData.Entity);

            if (aiFaction != null)
                aiFaction.OnAgentDied(deadAgent);
        }

        public void On(EntityDespawnedEvent eventData)
        {
            RemoveAgent(eventData.Entity);
        }

        private void ProcessTurn(ATurnEvent turnEvent)
        {
            // A phase of another group, or one that arrives after the faction's turn ended, is
            // ignored.
            if (mCurrentAIFaction == null || mCurrentAIFaction.Faction != turnEvent.Group)
                return;

            if (!turnEvent.ActivatableTeamMembers.Any())
            {
                Logger.Debug.Warning("Trying to process Turn for empty Faction {0}", turnEvent.Group);
                return;
            }

            // Agents are created on demand, so members that joined the faction since the last
            // turn act as well. Members without a behaviour component get no agent.
            var aiAgents = turnEvent.ActivatableTeamMembers
                .Select(GetOrCreateAgent)
                .Where(a => a != null)
                .ToList();
            var agentsInActingOrder = mCurrentAIFaction.GetAgentsInActingOrder(aiAgents);

            if (!agentsInActingOrder.Any())
            {
                Logger.Debug.Warning("AIMetaGameplaySystem.ProcessTurn(): Unable to determine acting agent!");
                return;
            }

            // Meta agents carry no initiative, so the acting agent is drawn at random; behaviours
            // must therefore expect enemies that moved earlier in the same turn.
            var actingAgent = mRandomNumberGenerator.SelectRandomItem(agentsInActingOrder);

            if (InfoLogging)
                Logger.Debug.Info($"AIMetaGameplaySystem.ProcessTurn(): [AI] Starting AI turn for Entity '{actingAgent.Entity.Id}'");

            // The player may have moved or fought since the last agent acted.
            mPlayerTracking.Update();
            IAISkillAction skillAction = actingAgent.ProcessTurn(mPlayerTracking);

            // The command goes to the simulation, which then continues or ends the faction's turn.
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                skillAction.Execute();
            }
        }

        private IAIMetaGameplayAgent GetOrCreateAgent(Entity entity)
        {
            IAIMetaGameplayAgent agent;
            if (mControlledAgentsLookup.TryGetValue(entity, out agent))
                return agent;

            if (entity.IsAgentDeadOrDespawned() || !entity.HasComponent<IAIMetaAgentBehaviorComponent>())
                return null;

            agent = mAIMetaGameplayAgentFactory.CreateAgent(entity);
            mControlledAgentsLookup.Add(entity, agent);
            mCurrentAIFaction.AddAgent(agent);
            return agent;
        }

        /// <summary>
        /// Every faction is visited, so none keeps a stale reference.
        /// </summary>
        private void RemoveAgent(Entity entity)
        {
            IAIMetaGameplayAgent agent;
            if (!mControlledAgentsLookup.TryGetValue(entity, out agent))
                return;

            mControlledAgentsLookup.Remove(entity);

            foreach (IAIFaction aiFaction in FactionRepository)
            {
                aiFaction.RemoveAgent(agent);
            }
        }

        private Entity GetPlayerWorldMapEntity()
        {
            // First() throws unless one world-map agent is flagged as the player.
            return mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
                .Where(a => a.Value.IsPlayer).Select(a => a.Key).First();
        }
    }
}
