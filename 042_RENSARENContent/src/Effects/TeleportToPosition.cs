/*
 * Moves the source entity's GameObject to the target position, then finishes and disables itself
 * at once.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class TeleportToPosition : MonoBehaviour, IVisualEffect
    {
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters env = EffectHelper.ToParameters(programmingEnvironment);
            Vector2D target = env.TargetWorldPosition;
            // The 2D position maps X to world X and Y to world Z, with height set to 0; for
            // example, (3, 7) becomes (3, 0, 7).
            env.Source.GameObject.transform.position = new Vector3(target.X, 0, target.Y);
            owningTimeline.EffectFinished(this);
            enabled = false;
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
