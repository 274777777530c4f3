/*
 * Calls Debug.Break, pausing the Unity editor, each time the base behaviour calls ApplyChange.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    /// <summary>
    ///     Useful for debugging animations.
    /// </summary>
    public class PauseEditorOnStateChange : AnApplyOnStateBehaviour
    {
        protected override void ApplyChange(Animator animator)
        {
            Debug.Break();
        }
    }
}
