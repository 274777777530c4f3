/*
 * A player of keyframes placed at integer times. It can be updated and disposed, offers play,
 * stop, reset and clear, and raises an event when a keyframe is reached.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation
{
    public interface IAnimationManager: IUpdateable, IDisposable
    {
        event EventHandler<KeyframeReachedEventArgs> OnKeyframeReached;

        bool IsPlaying { get; }

        void AddKeyframe(int time, IKeyframe keyframe);
        void Stop();
        void ClearKeys();
        void Play();

        void Reset();
    }
}
