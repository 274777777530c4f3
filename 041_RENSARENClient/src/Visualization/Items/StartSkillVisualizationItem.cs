/*
 * Queued visualization step that tells a character's controller to start a skill by its id. Unlike
 * the side-step items, it passes null instead of a finish callback to the controller.
 */
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization.Items
{
    public class StartSkillVisualizationItem : AVisualizationItem {
        private readonly bool mShouldExplicitlyPerformVisible;
        private readonly int mSkillId;
        private readonly Entity mSource;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public StartSkillVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity source, int skillId, bool shouldExplicitlyPerformVisible) {
            mVisualEntityRegistry = visualEntityRegistry;
            mSource = source;
            mSkillId = skillId;
            mShouldExplicitlyPerformVisible = shouldExplicitlyPerformVisible;
        }

        public override void Execute() {
            IVisualEntity visualAgent;
            // A missing visual entity is logged and the step returns without starting the skill.
            if (!mVisualEntityRegistry.TryGet<IVisualEntity>(mSource.Id, out visualAgent)) {
                Logger.Default.Error($"{this}.{nameof(Execute)}: Couldn't find visual entity");
                return;
            }

            visualAgent.CharacterController.StartSkill(mSkillId, mShouldExplicitlyPerformVisible, null);
        }

        public override string ToString() {
            // Used in the error message above, so log lines identify the source entity and skill
            // id.
            return $"{nameof(StartSkillVisualizationItem)}(source: {mSource}, skillId: {mSkillId})";
        }
    }
}
