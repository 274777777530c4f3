/*
 * Switches one skinned mesh renderer on or off under the first anchor chosen by Target, then
 * reports the effect finished in the same call.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Content.Effects
{
    public class ToggleSkinnedMeshRendererByName : MonoBehaviour, IVisualEffect
    {
        public FilteredAnchor Target;
        public string SkinnedMeshName;
        public bool TurnOn;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters entity = EffectHelper.ToParameters(programmingEnvironment);
            var firstAnchor = Target.FilterTarget(entity).FirstOrDefaultAotCompatible();
            // The search root is the anchor's parent, so renderers beside the anchor are reached.
            // A missing anchor or parent ends the effect without changes.
            Transform anchor = firstAnchor != null ? firstAnchor.parent : null;

            if (anchor == null)
            {
                Logger.Info("ToggleSkinnedMeshRendererByName.Execute(): no anchor found for {0}", gameObject.name);
                owningTimeline.EffectFinished(this);
                return;
            }

            //filter for character's meshrenderer, only toggle that one, since otherwise the effects are applied to all idle characters in the scene
            SkinnedMeshRenderer[] skinnedMeshRenderers = anchor.GetComponentsInChildren<SkinnedMeshRenderer>();
            // Only active renderers are searched, and only the first whose name contains
            // SkinnedMeshName is changed. With no match nothing changes, but the effect still
            // finishes.
            foreach (SkinnedMeshRenderer smRenderer in skinnedMeshRenderers)
            {
                if (smRenderer.name.Contains(SkinnedMeshName))
                {
                    smRenderer.enabled = TurnOn;
                    break;
                }
            }
            owningTimeline.EffectFinished(this);
        }


        public void ResetAndDeactivate()
        {

        }

    }
}
