/*
 * Creates a world map agent from a template on a target graph node. ApplySingleStateChange builds
 * the entity from the stored template, moves it to the same stage as the source entity, resolves
 * the target's node through the node graph system and spawns the agent there. A target without a
 * GraphNodeComponent spawns nothing, and Continue is returned on both paths.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class SpawnWorldMapAgentCalculationResult : ACalculationResult
    {
        private Entity mSource;
        private IEntityTemplate mTemplate;

        public SpawnWorldMapAgentCalculationResult(IEntityTemplate template, Entity targetNode, Entity source) : base(targetNode)
        {
            mSource = source;
            mTemplate = template;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            INodeGraphSystem nodeGraphSystem = gameworldInstance.MetaSystemsContext.NodeGraphSystem;

            GraphNodeComponent graphNodeComponent;
            if (Target.TryGetComponent(out graphNodeComponent))
            {
                Entity spawnedNode = gameworldInstance.EntityFactory.CreateEntityFromTemplate(mTemplate);

                // This runs before the spawn call, so the new entity already shares the source's
                // stage by the time it is placed on the node.
                gameworldInstance.MetaSystemsContext.EntitySystem.MoveToStageOfEntity(spawnedNode, mSource);

                IGraphNode graphNode = nodeGraphSystem.GetGraphNodeFromId(graphNodeComponent.Id);

                gameworldInstance.EntityService.SpawnWorldMapAgent(spawnedNode, graphNode);
            }

            return ControlFlowResult.Continue;
        }
    }
}
