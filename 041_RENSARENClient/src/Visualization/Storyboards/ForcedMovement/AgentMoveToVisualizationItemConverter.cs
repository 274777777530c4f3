/*
 * Converts movement-related effect feedback into visualization queues. Of the four accepted types,
 * only two produce work: squash feedback fires the tutorial trigger "do_squash_damage", and
 * agent-move feedback sets the agent's expected position to its world-mapped target. Collision
 * feedback, fall-down feedback and any other type yield an empty queue. The scene supplies both
 * the grid-to-world mapper and the agent lookup.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Interfaces.Tutorial;
 
namespace RENSAREN.Client.Visualization.Storyboards.ForcedMovement
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class AgentMoveToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly IScene mScene;
        private readonly ITutorialSystem mTutorialSystem;
 
        public AgentMoveToVisualizationItemConverter(IScene scene, ITutorialSystem tutorialSystem)
        {
            mScene = scene;
            mTutorialSystem = tutorialSystem;
        }
 
        /// <summary>
        /// ProcessVisualizationItem tests the concrete type directly, so the order of this list has
        /// no effect on which branch runs.
        /// </summary>
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get
            {
                yield return typeof(AgentMoveEffectFeedback);
                yield return typeof(SquashEffectFeedback);
                yield return typeof(CollisionEffectFeedback);
                yield return typeof(FallDownEffectFeedback);
            }
        }
 
        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            // Squash is checked first. It only fires the tutorial trigger and moves no agent.
            var squashEffectFeedback = effectFeedback as SquashEffectFeedback;
            if (squashEffectFeedback != null)
                return new VisualizationQueue().ThenDo(() => mTutorialSystem.Trigger("do_squash_damage"));
 
            var moveEffectFeedback = effectFeedback as AgentMoveEffectFeedback;
            // Collision, fall-down and any unmatched feedback reach this line and return an empty
            // queue rather than null.
            if (moveEffectFeedback == null)
                return new VisualizationQueue();
 
            // The mapping and the agent lookup happen now, at conversion time. Only the position
            // update is deferred into the queue.
            var targetPosition = mScene.GridCoordinateMapper.MapToWorldCoordinates(moveEffectFeedback.TargetPosition);
            var affectedAgent = mScene.VisualEntityManager[moveEffectFeedback.AgentId];
            return new VisualizationQueue().ThenDo(() => affectedAgent.UpdateExpectedPosition(targetPosition));
        }
    }
}
