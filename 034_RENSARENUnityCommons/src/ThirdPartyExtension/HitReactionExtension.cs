using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RootMotion.FinalIK;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.ThirdPartyExtension
{
    /// <summary>
    /// Extends the final IK HitReaction
    /// </summary>
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    [RequireComponent(typeof(HitReaction))]
    public class HitReactionExtension : MonoBehaviour
    {
        /// <summary>
        /// Looks up HitReaction on first access and caches it through the setter. RequireComponent
        /// keeps one on this object.
        /// </summary>
        private HitReaction mHitReaction
        {
            get
            {
                return HitReactionInstance != null ? 
                    HitReactionInstance : mHitReaction = GetComponent<HitReaction>();
            }
            set { HitReactionInstance = value; }
        }

        private HitReaction HitReactionInstance;


        /// <summary>
        /// Executes the hit reaction by its IKEffector name
        /// </summary>
        /// <param name="hitEffectName"></param>
        public bool ExecuteHitEffectEffector(string hitEffectName, Vector3 force)
        {
            bool result = false;
            // Every hit point with a matching name is hit, not just the first. Names compare
            // exactly and case-sensitively.
            foreach (var effectorHitPoint in mHitReaction.effectorHitPoints)
            {
                if (effectorHitPoint.name == hitEffectName)
                {
                    var collider = effectorHitPoint.collider;
                    // Entries without a collider are skipped and don't count toward the result.
                    // The hit lands at the collider's position.
                    if (collider != null)
                    {
                        effectorHitPoint.Hit(force, collider.transform.position);
                        result = true;
                    }
                }
            }

            // True when at least one hit point was hit.
            return result;
        }

        /// <summary>
        /// Executes the hit effect effector.
        /// </summary>
        /// <param name="hitEffectName">Name of the hit effect.</param>
        public bool ExecuteHitEffectEffector(string hitEffectName)
        {
            // Uses a force of (1, 1, 1).
            return ExecuteHitEffectEffector(hitEffectName, Vector3.one);
        }

        /// <summary>
        /// Executes the hit reaction bone by its bone name
        /// </summary>
        /// <param name="hitEffectName"></param>
        public bool ExecuteHitEffectBone(string hitEffectName, Vector3 force)
        {
            bool result = false;
            foreach (var effectorHitPoint in mHitReaction.boneHitPoints)
            {
                if (effectorHitPoint.name == hitEffectName)
                {
                    effectorHitPoint.Hit(force, effectorHitPoint.collider.transform.position);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Executes the hit effect bone.
        /// </summary>
        /// <param name="hitEffectName">Name of the hit effect.</param>
        public bool ExecuteHitEffectBone(string hitEffectName)
        {
            // Uses a zero force vector.
            return ExecuteHitEffectBone(hitEffectName, Vector3.zero);
        }
    }
}
