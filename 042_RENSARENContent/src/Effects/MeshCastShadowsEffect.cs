/*
 * Turns shadow casting on or off for the mesh and skinned mesh renderers under a chosen object,
 * then finishes at once. Execute takes the object from the effect parameters' source or main
 * target, or from CustomGameobject, applies CastShadows to the renderers and reports completion to
 * the timeline in the same call.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class MeshCastShadowsEffect : MonoBehaviour, IVisualEffect
    {
        /// <summary>
        /// A newly added component selects Source, the first enum member.
        /// </summary>
        public Target AffectedTarget;
        public GameObject CustomGameobject;
        public bool CastShadows;
        private GameObject mAffectedGameobject;
        private ITimeline mOwningTimeline;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            var parameters = EffectHelper.ToParameters(programmingEnvironment);
            switch (AffectedTarget)
            {
                case Target.Source:
                    mAffectedGameobject = parameters.Source.GameObject;
                    break;
                case Target.Target:
                    mAffectedGameobject = parameters.MainTarget.GameObject;
                    break;
                case Target.Custom:
                    // With Custom selected but no object assigned, the effect logs a warning and
                    // finishes without touching any renderer.
                    if(CustomGameobject == null)
                    {
                        Logger.Warning("CustomGameobject is selected but no custom transform is set for {0}", name);
                        FinishEffect();
                        return;
                    }
                    mAffectedGameobject = CustomGameobject;
                    break;
            }
            ToggleCastShadows();
            FinishEffect();
        }

        private void ToggleCastShadows()
        {
            // GetComponentsInChildren includes the object itself and, by default, skips inactive
            // children.
            var skinnedRenderers = mAffectedGameobject.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var skinnedMeshRenderer in skinnedRenderers)
            {
                // Renderers named exactly "shadow_plane" keep their setting, in both loops.
                if (skinnedMeshRenderer.name != "shadow_plane")
                    skinnedMeshRenderer.castShadows = CastShadows;
            }
            var meshRenderers = mAffectedGameobject.GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers)
            {
                if (meshRenderer.name != "shadow_plane")
                    meshRenderer.castShadows = CastShadows;
            }
        }

        /// <summary>
        /// Called on both exits of Execute, so the timeline is told the effect finished even when
        /// nothing changed.
        /// </summary>
        private void FinishEffect()
        {
            mOwningTimeline.EffectFinished(this); 
        }

        /// <summary>
        /// Nothing is undone here; the renderers keep the setting applied in Execute.
        /// </summary>
        public void ResetAndDeactivate()
        {
        }
        public enum Target
        {
            Source,
            Target,
            Custom
        }
    }
}
