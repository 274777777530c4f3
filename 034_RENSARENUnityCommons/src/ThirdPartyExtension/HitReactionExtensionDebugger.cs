using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;

namespace RENSAREN.UnityCommons.ThirdPartyExtension
{
    /// <summary>
    /// This class exists for debugging purposes only. It demonstrates the usage of the 
    /// HitReactionExtension.cs
    /// </summary>
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class HitReactionExtensionDebugger : MonoBehaviour
    {
        /// <summary>
        /// The direction of a hit
        /// </summary>
        public enum HitDirections
        {
            /// <summary>
            /// These numbers are written unchanged into the HitDirectionID animator integer, so
            /// changing them changes what the Animator receives. Miss is -1.
            /// </summary>
            Miss = -1,
            Front = 1,
            Back = 2,
            Left = 3,
            Right = 4,
        }

        /// <summary>
        /// The body region of a hit
        /// </summary>
        public enum HitTypes
        {
            /// <summary>
            /// Written as ints into the HitType animator parameter.
            /// </summary>
            Body = 0,
            Head = 1,
            Legs = 2,
        }

        /// <summary>
        /// Defines the target we want to debug.
        /// </summary>
        public HitReactionExtension Target;

        /// <summary>
        /// The type of hit
        /// </summary>
        [Header("Animator Parameter")]
        public HitTypes HitType;

        /// <summary>
        /// The direction of the hit
        /// </summary>
        public HitDirections HitDirection = HitDirections.Front;

        /// <summary>
        /// The hit effect name. This is the name of the joint which should get the ik effect - e.g. Spine, Pelvis
        /// </summary>
        public string HitEffectName = "Head";

        /// <summary>
        /// The hit effect force. The force which applies to the IK-effect joint.
        /// </summary>
        [Header("HitEffect Parameter")]
        public Vector3 HitEffectForce = Vector3.zero;

        /// <summary>
        /// This method debugs the ExecuteHitEffectEffector method in the Editor
        /// </summary>
        [ContextMenu("Execute HitEffect (Effector)")]
        void DebugExecuteHitEffecEffector()
        {
            // The animator parameters are set even when no hit point matches, because the IK
            // call's result is ignored.
            Target.ExecuteHitEffectEffector(HitEffectName, HitEffectForce);
			SetAnimatorParameters();
        }

	    private void SetAnimatorParameters()
	    {
		    // Looked up on the target's object. Without an Animator the parameters are silently
		    // skipped.
		    Animator animator = Target.gameObject.GetComponent<Animator>();

		    if (animator != null)
		    {
			    animator.SetInteger(AnimatorParameters.HitType.Name, (int)HitType);
				animator.SetInteger(AnimatorParameters.HitDirectionID.Name, (int)HitDirection);
		    }
	    }

        /// <summary>
        /// This method debugs the ExecuteHitEffectBone method in the Editor
        /// </summary>
        [ContextMenu("Execute HitEffect (Bone)")]
        void DebugExecuteHitEffectBone()
        {
            Target.ExecuteHitEffectBone(HitEffectName, HitEffectForce);
			SetAnimatorParameters();
        }

        /// <summary>
        /// This method performs the hit reaction effect effector if someone hits the 'E' key.
        /// </summary>
        void Update()
        {
            // Uses legacy Input polling. E and B can both fire in one frame, running the effector
            // hit first and then the bone hit.
            if (UnityEngine.Input.GetKeyDown(KeyCode.E))
            {
                DebugExecuteHitEffecEffector();
            }

            if (UnityEngine.Input.GetKeyDown(KeyCode.B))
            {
                DebugExecuteHitEffectBone();
            }
        }

        void OnGUI()
        {
            GUILayout.Label("Press 'E' for EffectorHit and 'B' for BoneHit.");
        }
    }
}
