using UnityEngine;

namespace RENSAREN.Client.Visualization.Effects
{
    /// <summary>
    /// Base for intro camera players; subclasses must assign mAnimator, or Animator returns null.
    /// </summary>
    public abstract class AIntroCameraPlayer : MonoBehaviour
    {
        /// <summary>
        /// Gets the animator that is provided by this Component.
        /// </summary>
        public Animator Animator{ get { return mAnimator; } }

        protected Animator mAnimator;
    }
}
