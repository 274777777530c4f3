/*
 * Disposable factory that turns gameworld events into visualization items. It covers character
 * spawns, interactive objects, inventory items, movement, skill results, mission start, despawns,
 * world-map agents and nodes, detection updates, agent turn starts and continues, and dialogue
 * scenes. Each creator returns an IVisualizationItem, and most take the event or view data for
 * their case directly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Items;
using System;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public interface IStoryboardFactory : IDisposable
    {
        IVisualizationItem CreateSpawnCharacterStoryboard(IVisualEntity visualEntity, CharacterSpawnVisualizationData perceptionUpdates);
        
        /// <summary>
        /// Takes an existing IVisualEntity, where the inventory item creator below starts from a
        /// bare Entity.
        /// </summary>
        IVisualizationItem CreateInteractiveObjectStoryboard(IVisualEntity visualEntity);

        /// <summary>
        /// The only creator that also receives the visual entity factory, alongside a bare Entity.
        /// </summary>
        IVisualizationItem CreateInventoryItemStoryboard(Entity entity, IVisualEntityFactory factory);

        IVisualizationItem CreateMovementStoryboard(AgentMovementVisualizationEvent path);

        IVisualizationItem CreateSkillResultStoryboard(VisualizationUnit activeSkillVisualizationEvent);

        IVisualizationItem CreateStartMissionStoryboard();

        /// <remark> 
        /// Exceptional case, despawns can only be visualized during a storyboard, as the despawn event itself removes the item :(
        /// NOTE: this is an artifact of the statebased visualization approach
        /// </remark>
        IVisualizationItem CreateDespawnVisualEntityStoryboard(VisualEntityDespawnVisualizationEvent despawnVisualizationEvent);

        IVisualizationItem CreateWorldMapAgentStoryboardFactory(WorldMapAgentView agentView);

        IVisualizationItem CreateWorldMapNodeStoryboardFactory(WorldMapNodeView nodeView);

        /// <summary>
        /// Built from a PerceptionResult, the storyboard counterpart to the perception updates that
        /// IVisualDetectionSystem receives.
        /// </summary>
        IVisualizationItem CreateDetectionUpdateStoryboard(PerceptionResult perceptionResult);

        /// <summary>
        /// Turn starts and turn continues each get their own event type and their own creator.
        /// </summary>
        IVisualizationItem CreateStartAgentTurnStoryboard(StartTurnEvent startTurnEvent);
        IVisualizationItem CreateContinueTurnStoryboard(ContinueTurnEvent continueTurnEvent);

	    IVisualizationItem CreateDialogueStoryboard(IScene scene, DialogueVisualizationContext context);
	}
}
