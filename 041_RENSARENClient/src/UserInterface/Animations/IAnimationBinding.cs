/*
 * Animation binding that can be started in a chosen direction, stopped and disposed, and that can
 * also take further bindings of its own.
 */
using System;

namespace RENSAREN.Client.UserInterface.Animations
{
    public interface IAnimationBinding : IDisposable, IAnimationChain
    {
        void Start(AnimationDirection direction);
        void Stop();
    }
}
