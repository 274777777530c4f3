/*
 * Plays the animation timeline of an interactive object when it moves from one state to another.
 * Execute searches the object's children for the first InteractiveObjectTransition whose From list
 * holds the old state and whose To equals the new state. It then takes the Timeline on that child,
 * gives it effect parameters and starts it. Any missing piece along the way makes Execute return
 * early.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Unity.Timelines;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;

namespace RENSAREN.Client.Visualization.Animation
{
    public class InteractiveObjectTransitionVisualizationItem : AVisualizationItem
    {
        private readonly int mNewState;
        private readonly IBattleAudioManager mAudioManager;
        private readonly IVisualEntity mVisualEntity;
        private readonly int mOldState;

        public InteractiveObjectTransitionVisualizationItem(IVisualEntity visualEntity, int oldState, int newState, IBattleAudioManager audioManager)
        {
            mVisualEntity = visualEntity;
            mNewState = newState;
            mAudioManager = audioManager;
            mOldState = oldState;
        }

        public override void Execute()
        {
            var go = mVisualEntity.CharacterController.GameObject;
            // The Unity null check also catches a destroyed GameObject.
            if (go == null)
            {
                return;
            }

            // Passing true includes inactive children, so transitions that are disabled until
            // played are still found. A transition with a null From list is skipped.
            var transition = go.GetComponentsInChildren<InteractiveObjectTransition>(true).FirstOrDefault(p => p.From != null && p.From.Contains(mOldState) && p.To == mNewState);
            if (transition == null)
            {
                return;
            }

            var timelineObject = transition.gameObject.GetComponent<Timeline>();
            if (timelineObject == null)
            {
                return;
            }

            // The character controller is the source, with no target, and the audio manager is
            // added so timeline steps can play sounds.
            var paras = (new VisualEffectParametersBuilder()).WithSource(mVisualEntity.CharacterController).WithTarget(null).WithAudioManager(mAudioManager).Build();
            
            timelineObject.ProgrammingEnvironment = paras;

            // The finish callback is fetched before the timeline starts. When the timeline
            // finishes, it first resets and deactivates itself, then reports the item as done.
            var callback = GetFinishCallback();
            timelineObject.FinishedCallback = () =>
            {
                timelineObject.ResetAndDeactivate();
                callback();
            };
            timelineObject.StartTimeline();
        }
    }
}
