/*
 * Gives an agent a behavior that does nothing but end its turn. The component holds no state, so
 * Instantiate and GetBehavior just create new empty objects, and OnInit has nothing to prepare.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using global::RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    public class AIMetaAgentNullBehaviorComponent : IAIMetaAgentBehaviorComponent
    {
        public AIMetaAgentNullBehaviorComponent()
        {}

        public object Instantiate()
        {
            return new AIMetaAgentNullBehaviorComponent();
        }

        public IAIMetaAgentBehavior GetBehavior()
        {
            return new AIMetaNullBehavior();
        }
    }

    public class AIMetaNullBehavior : AnAIMetaBehavior
    {
        /// <summary>
        /// CreateAction here never asks for a path, so this class's own code does not use these
        /// parameters.
        /// </summary>
        protected override IGraphNodePathingParameters GraphNodePathingParameters { get; } = DefaultGraphNodePathingParameters.Instance;

        public AIMetaNullBehavior()
        {
        }

        protected override void OnInit()
        {
            // nothing to init
        }

        /// <summary>
        /// Every call returns an end-turn action for the agent's entity, whatever the player
        /// tracking reports, so the agent never moves or acts.
        /// </summary>
        protected override IAISkillAction CreateAction(IPlayerTracking playerTracking)
        {
            var entity = AIMetaGameplayAgent.Entity;
            return AIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(entity);
        }
    } 
}
