/*
 * Editor helper that fires the Recoil on Target, or on this object when Target is unset, with
 * Magnitude, from the Execute context menu.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    [IgnoreForCoverage]
    public class RecoilTester : MonoBehaviour
    {
        public float Magnitude = 1f;
        public Transform Target;
        private Recoil mRecoil;

        private void Start()
        {
            var t = Target != null ? Target : transform;

            // Looked up only once in Start, so a Recoil added later is not found.
            mRecoil = t.GetComponent<Recoil>();
        }

        [ContextMenu("Execute")]
        private void Execute()
        {
            if (mRecoil != null)
            {
                mRecoil.Fire(Magnitude);
            }
        }
    }
}
