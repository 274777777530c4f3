/*
 * Wraps one named Animator parameter: it reads and writes the parameter as an integer or float,
 * and raises OnEventTriggered when the parameter's float value falls in sign between calls to
 * Update. The setter factories pass this instance and the chosen value to the setters they create.
 * The event can only fire if Update is called repeatedly.
 */
using System;
using System.Runtime.CompilerServices;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Animation.Parameter;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation.Parameter
{
    public class AnimationParameter : IModifyableAnimationParameter
    {
        /// <summary>
        /// Starts at 1, so a first poll that reads zero or a negative value already counts as a
        /// drop.
        /// </summary>
        private int mLastEventValue = 1;
        private readonly Animator mAnimator;

        private Action mOnEventTriggeredDelegate;

        private string mName;

        public AnimationParameter(Animator animator, string name) {
            mAnimator = animator;
            Name = name;
        }

        public int IntValue {
            get { return mAnimator.GetInteger(Name); }
            set { mAnimator.SetInteger(Name, value); }
        }

        public string Name {
            get => mName;
            private set => mName = value;
        }

        public void Update() {
            try {
                // With no subscribers the sign is not tracked, so mLastEventValue keeps its older
                // value.
                if (mOnEventTriggeredDelegate == null) return;
                var signValue = Math.Sign(mAnimator.GetFloat(Name));
                // Fires only when the sign decreases, such as 1 to 0, 0 to -1 or 1 to -1. A rising
                // sign never fires.
                if (mLastEventValue > signValue) mOnEventTriggeredDelegate.Invoke();
                mLastEventValue = signValue;
            } catch (Exception ex) {
                // Wraps any failure, including one thrown by a subscriber, with the parameter
                // name.
                throw new ApplicationException(string.Format("Error while updating animation parameter '{0}'.", Name), ex);
            }
        }

        public IAnimationParameterSetter GetMomentarySetter(int value) { return new MomentaryAnimationParameterSetter(this, value); }

        public IAnimationParameterSetter GetPersistentSetter(int value)
        { return new PersistentAnimationParameterSetter(this, value); }

        public void SetBlending(float value) { mAnimator.SetFloat(Name, value); }

        public event Action OnEventTriggered {
            // Synchronized locks on this instance while the delegate is combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)] add { mOnEventTriggeredDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)] remove { mOnEventTriggeredDelegate -= value; }
        }
    }
}
