/*
 * Draws an on-screen button, and each click fires the animator's Execute trigger and plays the
 * statue clip on the legacy Animation component.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ElliotFallsTester_01 : MonoBehaviour
    {
        public Animator ElliotAnimator;
        public UnityEngine.Animation StatueAnimation;
        public AnimationClip StatueClip;

        private void OnGUI()
        {
            if (GUILayout.Button("Execute"))
            {
                // Both run in the same frame, so the character and the statue start their
                // animations together.
                this.ElliotAnimator.SetTrigger("Execute");
                this.StatueAnimation.Play(StatueClip.name);
            }
        }
    }
}
