/*
 * Spawns one of a player's characters onto the map at a requested cell and then ends the turn.
 * Execute checks the cell against the area the character may reach from its start positions. If
 * the cell is out of range it returns early. Otherwise it creates the agent, places it on the map,
 * adds it to the simulation and registers its death, despawn and start-turn triggers. It then
 * collects the triggers this activated into the effect feedback, sends a spawn visualization event
 * to the presentation system, and moves the agent to its spawn point. FullCostEvaluation prices
 * that move as a full action.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Pathfinding;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class SpawnAgentCommand : AGameworldCommand
    {
        private readonly ulong mPlayerID;
        private readonly int mTemplateID;
        private readonly int mTargetPositionX;
        private readonly int mTargetPositionY;
        private readonly ulong mSkinID;

        public SpawnAgentCommand(ulong playerID, int templateID, int targetPositionX, int targetPositionY, ulong skinId)
        {
            mPlayerID = playerID;
            mTemplateID = templateID;
            mTargetPositionX = targetPositionX;
            mTargetPositionY = targetPositionY;
            mSkinID = skinId;
        }

        public ulong PlayerID
        {
            get { return mPlayerID; }
        }

        public int TemplateID
        {
            get { return mTemplateID; }
        }

        public int TargetPositionX
        {
            get { return mTargetPositionX; }
        }

        public int TargetPositionY
        {
            get { return mTargetPositionY; }
        }

        public override void Execute(ICommandContext context)
        {
            var targetPosition = new IntVector2D(mTargetPositionX, mTargetPositionY);
            var gameworldController = context.GameworldController;
            var player = gameworldController.Players[mPlayerID];
            CharacterSpawnCandidate characterSpawnCandidate = player.GetSpawnDetails(mTemplateID, null);
            // The reachable set is built from the template's start positions, movement range and
            // alternative spawn area. The same spawn details later feed SpawnAgentOntoMap, so the
            // check and the placement agree.
            ICellPositionSet reachableCellPositionSet = ReachableCellsResolver.Resolve(gameworldController.Gameworld.MapRepresentation, characterSpawnCandidate.StartPositions, characterSpawnCandidate.MovementRange, characterSpawnCandidate.AlternativeSpawnArea);
         
            // Only the bounding box of the reachable set is tested. An out-of-range target makes
            // the command do nothing at all: no agent, no triggers and no EndTurn.
            if (!reachableCellPositionSet.BoundingBox.Contains(targetPosition))
                return;

            var characterData = player[mTemplateID];

            var spawnInfo = player.GetSpawnInfo(mTemplateID, targetPosition, mSkinID);
            // The agent is created with no spawn modifiers.
            var agent = context.AgentFactory.CreateAgent(player, spawnInfo, new IAgentSpawnModifier[0],
                gameworldController.Gameworld);
            gameworldController.Gameworld.SpawnSystem.SpawnAgentOntoMap(agent,
                spawnInfo.SpawnPoint,
                spawnInfo.ViewDirection,
                characterSpawnCandidate.MovementRange, characterSpawnCandidate.StartPositions);
            gameworldController.Simulation.AddAgent(agent);
            // Two triggers are keyed to this agent's death: one distributes aether and one
            // despawns the agent at Gamelogic scope. A third, added below, handles the agent's
            // turn starts.
            gameworldController.AddTrigger(gameworldController.Gameworld.TriggerFactory.CreateAgentDiedDistributeAetherTrigger(agent));
            gameworldController.AddTrigger(gameworldController.Gameworld.TriggerFactory.CreateDespawnTrigger(
                new Interfaces.Trigger.Events.AgentDeathTriggerEvent(agent.Id),
                agent,
                Interfaces.Trigger.TriggerScope.Gamelogic));

            gameworldController.AddTrigger(gameworldController.Gameworld.TriggerFactory.CreateStartTurnTrigger(agent));
            // Spawning counts as activity for this player, so their forced-end-turn counter goes
            // back to its start.
            context.Gameworld.ForcedEndTurnMissionEndController.ResetForcedEndTurnCount(mPlayerID);

            var builder = new EffectFeedbackBuilder();
            // Consuming the triggers with scope All drains everything that placing the agent
            // activated. Those effects travel inside this spawn event rather than in a later one.
            builder.MergeTimeslice(gameworldController.Gameworld.TriggerSystem.ConsumeActivatedTriggers(Interfaces.Trigger.TriggerScope.All));

            CharacterSpawnVisualizationEvent visualizationEvent = gameworldController.FeedbackFactory.CharacterSpawnVisualizationEventBuilder
                .WithAgent(agent)
                .WithPlayer(player)
                .WithWorldPosition(gameworldController.Gameworld.MapRepresentation.GetWorldPosition(agent.GetAgentGridPosition(gameworldController.Gameworld.EntitySystem)))
                .WithViewDirection(spawnInfo.ViewDirection.ToVector2D())
                .WithCharacterData(characterData.Data)
                .WithSkinData(characterData.SkinData)
                .WithEffectFeedback(builder.WithAgentSourceId(agent.Id).Build())
                .WithTurnSlotContext(context.GameworldController.Simulation.CurrentSlot.ScriptedTurnSlotContext)
                .WithTurnSlot(context.GameworldController.Simulation.CurrentSlot.ID)
                .Build();

            gameworldController.Gameworld.GameworldPresentationSystem.SpawnCharacter(visualizationEvent);
            // The agent is moved onto its own spawn point with a cost rule that charges a full
            // action whatever the path is.
            gameworldController.Gameworld.LocomotionSystem.MoveAgentOnPath(agent.Id, spawnInfo.SpawnPoint, new FullCostEvaluation());
            // The turn ends only after the spawn has been presented and the move issued.
            gameworldController.EndTurn();
        }
    }

    /// <summary>
    /// Ignores both the path and the movement range and always returns FullAction.
    /// ActionSystem.GetCostForAction turns that into one movement action plus one standard action.
    /// </summary>
    public class FullCostEvaluation : IPathCostEvaluation
    {
        public GameworldActionType GetCost(Interfaces.Pathfinding.IPathResult path, int movementRange)
        {
            return GameworldActionType.FullAction;
        }
    }
}
