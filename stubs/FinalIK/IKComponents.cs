// Stand-in for RootMotion FinalIK's IK components: each owns its solver and updates it after the
// animation of the frame (LateUpdate), unless the caller updates the solver itself.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public abstract class IK : MonoBehaviour
    {
        public abstract IKSolver GetIKSolver();

        protected virtual void LateUpdate()
        {
            GetIKSolver().Update();
        }
    }

    public class AimIK : IK
    {
        public IKSolverAim solver = new IKSolverAim();
        public override IKSolver GetIKSolver() { return solver; }
    }

    public class LookAtIK : IK
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
        public override IKSolver GetIKSolver() { return solver; }
    }

    public class FullBodyBipedIK : IK
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
        public override IKSolver GetIKSolver() { return solver; }
    }
}
