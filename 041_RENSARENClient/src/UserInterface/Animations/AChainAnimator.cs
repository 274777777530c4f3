/*
 * Base for animators that chain follow-up bindings: subclasses call StartFollowUps to start, in
 * one direction, the bindings added through Add, and Dispose disposes them. Add creates the list
 * on first use and gives each binding the animator's current Context. The update dispatcher is set
 * once at construction and only exposed.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.UserInterface.Animations
{
    public abstract class AChainAnimator : IAnimationChain, IDisposable
    {
        //
        // Private Members
        //

        private static int sId = 0;
        /// <summary>
        /// Taken from a shared static counter, so the first animator created gets 0, the next 1,
        /// and so on.
        /// </summary>
        public int Instance = sId++;

        private List<IAnimationBinding> mFollowUps;

        private readonly IUpdateDispatcher mUpdateDispatcher;

        //
        // Utility Methods
        //

        protected AChainAnimator(IUpdateDispatcher updateDispatcher)
        {
            mUpdateDispatcher = updateDispatcher;
        }

        protected void StartFollowUps(AnimationDirection direction)
        {
            // Null until the first Add, so an animator without follow-ups starts nothing.
            if (mFollowUps != null)
                mFollowUps.Apply(animation =>
                {
                    animation.Start(direction);
                });
        }

        //
        // IAnimationChain Members
        //

        public IUpdateDispatcher UpdateDispatcher
        {
            get { return mUpdateDispatcher; }
        }

        public void Add(IAnimationBinding binding)
        {
            if (mFollowUps == null) mFollowUps = new List<IAnimationBinding>();
            // Copied at add time; setting Context later leaves bindings already added unchanged.
            binding.Context = Context;
            mFollowUps.Add(binding);
        }
        private object mContext;
        public Object Context { get { return mContext; } set { mContext = value; } }

        //
        // IDisposable Members
        //

        public virtual void Dispose()
        {
            // Overrides that skip base.Dispose leave the follow-ups undisposed.
            if (mFollowUps != null)
            {
                mFollowUps.Apply(followUp => followUp.Dispose());
            }
        }
    }
}
