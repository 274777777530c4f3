/*
 * Visualization step that tweens a float animator parameter on an entity's character to a target
 * value over a duration. It finishes when the tween change reports back.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Animation.Changes;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Storyboards {
    public class FloatAnimationTweenVisulizationItem : AVisualizationItem {
        private readonly AnimatorParameterFloat mParameter;
        private readonly float mTo;
        private readonly float mDuration;
        private readonly Entity mEntity;
        private readonly IVisualEntityRegistry mSceneVisualEntityRegistry;

        public FloatAnimationTweenVisulizationItem(AnimatorParameterFloat parameter, float to, float duration, Entity entity, IVisualEntityRegistry sceneVisualEntityRegistry) {
            mParameter = parameter;
            mTo = to;
            mDuration = duration;
            mEntity = entity;
            mSceneVisualEntityRegistry = sceneVisualEntityRegistry;
        }

        public override void Execute() {
            IVisualEntity visualEntity;
            // The entity is looked up at execution time. If it has no visual entity, an error is
            // logged and no change is applied.
            if(mSceneVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity)) {
                // The finish callback travels with the change, so this item ends when the tween
                // does.
                visualEntity.CharacterController.ApplyChange(new TweenAnimatorParameter(mParameter, mTo, mDuration), GetFinishCallback());
            } else {
                Logger.Default.Error($"Couldn't find visual entity for entity {mEntity}");
            }
        }
    }
}
