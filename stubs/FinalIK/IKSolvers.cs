// Stand-in for RootMotion FinalIK's solvers: each holds its weight and targets and, on Update(),
// turns or moves the bones it drives toward them by that weight.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    [Serializable]
    public abstract class IKSolver
    {
        private float mIKPositionWeight = 1f;

        /// <summary>How much the solver applies, 0 (not at all) to 1 (fully).</summary>
        public float IKPositionWeight
        {
            get { return mIKPositionWeight; }
            set { mIKPositionWeight = Mathf.Clamp01(value); }
        }

        /// <summary>The point the solver works toward when it has no target.</summary>
        public Vector3 IKPosition;

        public void Update()
        {
            if (IKPositionWeight <= 0f)
                return;
            OnUpdate();
        }

        protected abstract void OnUpdate();

        // Turns bone so that its direction dir (world space) points toward the point, by weight.
        internal static void TurnToward(Transform bone, Vector3 dir, Vector3 point, float weight)
        {
            if (bone == null || weight <= 0f)
                return;
            Vector3 toPoint = point - bone.position;
            if (toPoint.sqrMagnitude < 1e-8f || dir.sqrMagnitude < 1e-8f)
                return;
            Quaternion full = Quaternion.FromToRotation(dir, toPoint) * bone.rotation;
            bone.rotation = Quaternion.Slerp(bone.rotation, full, Mathf.Clamp01(weight));
        }
    }

    /// <summary>Points the aimed transform's axis at the target.</summary>
    [Serializable]
    public class IKSolverAim : IKSolver
    {
        public Transform target;
        /// <summary>The transform that is aimed (a weapon or hand).</summary>
        public Transform transform;
        /// <summary>The local axis of the aimed transform that should point at the target.</summary>
        public Vector3 axis = Vector3.forward;

        protected override void OnUpdate()
        {
            if (target != null)
                IKPosition = target.position;
            if (transform != null)
                TurnToward(transform, transform.rotation * axis, IKPosition, IKPositionWeight);
        }
    }

    /// <summary>Turns the body and then the head toward the target.</summary>
    [Serializable]
    public class IKSolverLookAt : IKSolver
    {
        public Transform target;
        public Transform head;
        public Transform body;
        public float bodyWeight = 0.5f;
        public float headWeight = 1f;

        public void SetLookAtWeight(float weight)
        {
            IKPositionWeight = weight;
        }

        public void SetLookAtWeight(float weight, float bodyWeight)
        {
            IKPositionWeight = weight;
            this.bodyWeight = Mathf.Clamp01(bodyWeight);
        }

        protected override void OnUpdate()
        {
            if (target != null)
                IKPosition = target.position;
            if (body != null)
                TurnToward(body, body.forward, IKPosition, IKPositionWeight * bodyWeight);
            if (head != null)
                TurnToward(head, head.forward, IKPosition, IKPositionWeight * headWeight);
        }
    }

    /// <summary>An end point of the full body solver (a hand, a foot, the body).</summary>
    [Serializable]
    public class IKEffector
    {
        public Transform bone;
        public Transform target;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public float positionWeight;
        public float rotationWeight;

        internal void Apply(float weight)
        {
            if (target != null)
            {
                position = target.position;
                rotation = target.rotation;
            }
            if (bone == null)
                return;
            bone.position = Vector3.Lerp(bone.position, position, Mathf.Clamp01(positionWeight * weight));
            bone.rotation = Quaternion.Slerp(bone.rotation, rotation, Mathf.Clamp01(rotationWeight * weight));
        }
    }

    /// <summary>How strongly a limb follows the solved pose.</summary>
    [Serializable]
    public class IKMappingLimb
    {
        public float weight = 1f;
    }

    /// <summary>Bends the middle bone of a limb toward a goal.</summary>
    [Serializable]
    public class IKConstraintBend
    {
        public Transform bendGoal;
        public Transform bone;
        public float weight;

        internal void Apply(float solverWeight)
        {
            if (bendGoal != null && bone != null)
                IKSolver.TurnToward(bone, bone.up, bendGoal.position, weight * solverWeight);
        }
    }

    /// <summary>One limb chain of the full body solver (0 body, 1 left arm, 2 right arm, 3 left leg, 4 right leg).</summary>
    [Serializable]
    public class FBIKChain
    {
        public IKConstraintBend bendConstraint = new IKConstraintBend();
    }

    [Serializable]
    public class IKSolverFullBodyBiped : IKSolver
    {
        public IKEffector bodyEffector = new IKEffector();
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public IKEffector leftFootEffector = new IKEffector();
        public IKEffector rightFootEffector = new IKEffector();
        public IKMappingLimb leftArmMapping = new IKMappingLimb();
        public IKMappingLimb rightArmMapping = new IKMappingLimb();
        public IKMappingLimb leftLegMapping = new IKMappingLimb();
        public IKMappingLimb rightLegMapping = new IKMappingLimb();
        public FBIKChain[] chain = { new FBIKChain(), new FBIKChain(), new FBIKChain(), new FBIKChain(), new FBIKChain() };

        protected override void OnUpdate()
        {
            bodyEffector.Apply(IKPositionWeight);
            leftHandEffector.Apply(IKPositionWeight * leftArmMapping.weight);
            rightHandEffector.Apply(IKPositionWeight * rightArmMapping.weight);
            leftFootEffector.Apply(IKPositionWeight * leftLegMapping.weight);
            rightFootEffector.Apply(IKPositionWeight * rightLegMapping.weight);
            foreach (FBIKChain c in chain)
                c.bendConstraint.Apply(IKPositionWeight);
        }
    }
}
