/*
 * Plays an animation with a completion callback and is advanced by Update with a float time delta.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Animation
{
    public interface IAgentAnimationModel
    {   
        void PlayAnimation(IAnimation animation, Action onFinished);

        void Update(float delta);
    }
}
