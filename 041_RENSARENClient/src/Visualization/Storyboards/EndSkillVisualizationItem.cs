/*
 * Ends the active skill animation of one entity as a queue step. The entity's visual is looked up
 * by id in the registry, and the item completes when its character controller calls the finish
 * callback passed to EndSkill.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class EndSkillVisualizationItem : AVisualizationItem
    {
        private readonly Entity mTarget;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public EndSkillVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity target)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mTarget = target;
        }

        public override void Execute()
        {
            var target = mVisualEntityRegistry.Get<IVisualEntity>(mTarget.Id);
            // Completion is left to the character controller: the queue waits until EndSkill
            // invokes the callback.
            target.CharacterController.EndSkill(GetFinishCallback());
        }
        
        public override string ToString()
        {
            return $"{nameof(EndSkillVisualizationItem)}(target: {mTarget})";
        }
    }
}
