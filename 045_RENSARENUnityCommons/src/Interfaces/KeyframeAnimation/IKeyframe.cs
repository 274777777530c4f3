/*
 * A keyframe is a set of pairs, each binding an animator to the key given for it.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;

namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation
{
    public interface IKeyframe
    {
        IEnumerable<KeyValuePair<IAnimator, IKey>> Keys { get; }
    }
}
