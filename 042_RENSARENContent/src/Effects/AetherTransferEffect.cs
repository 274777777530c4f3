/*
 * Draws a bolt between the activity's source and target world positions and reports back only once
 * the bolt is done. Execute records the timeline and picks an event name. DisplayBolt places the
 * Start and End transforms and hands EffectEnd to the AetherPath on Start as its callback.
 * EffectEnd then fires the chosen event, marks the effect finished and hides the shared parent
 * object.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    [UsedImplicitly]
    public class AetherTransferEffect : MonoBehaviour, IVisualEffect
    {
        public Transform Start;
        public Transform End;
        /// <summary>
        /// Kept as a field because EffectEnd runs later from the path callback and has no parameter
        /// through which to receive the timeline.
        /// </summary>
        private ITimeline mOwningTimeline;
        private string mMessage;
        
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;

            VisualActivityParameters env = EffectHelper.ToParameters(programmingEnvironment);

            Vector3 source = env.SourceWorldPosition.ToVector3();
            Vector3 target = env.TargetWorldPosition.ToVector3();
            mMessage = env.MainTarget!=null?"ShipBolt3":"ShipBolt1";
            DisplayBolt(source, target);
        }

        private void DisplayBolt(Vector3 source, Vector3 target)
        {
            Start.transform.position = source;
            End.transform.position = target;
            AetherPath path = Start.GetComponent<AetherPath>();
            path.CallBack = EffectEnd;
            path.Execute();
            Start.parent.gameObject.SetActive(true);
        }

        private void EffectEnd()
        {
            mOwningTimeline.FireEvent(mMessage);
            mOwningTimeline.EffectFinished(this);
            Start.parent.gameObject.SetActive(false);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
