/*
 * Holds one callback registered through CallOnFinished and invokes it on the next ApplyChange; a
 * later registration replaces an earlier one that has not yet run.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;
using System;

namespace RENSAREN.UnityCommons.CharacterControls
{
    [UsedImplicitly]
    public class SpecialMoveAnimationFinished : AnApplyOnStateBehaviour, ISpecialMoveHandler
    {
        private Action mCallback;

        public void CallOnFinished(Action callback)
        {
            mCallback = callback;
        }

        protected override void ApplyChange(Animator animator)
        {
            if (mCallback != null)
            {
                Action callback = mCallback;
                // Cleared before invoking, so the callback runs once and may register a new
                // callback without it being wiped.
                mCallback = null;
                callback();
            }
        }
    }
}
