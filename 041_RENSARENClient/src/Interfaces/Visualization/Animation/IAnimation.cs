using System;
using RENSAREN.UnityCommons.Interfaces.Animation;

namespace RENSAREN.Client.Interfaces.Visualization.Animation
{
    // Represents a single animation e.g. walking or turning
    public interface IAnimation
    {
        /// <summary>
        /// The second overload also reports the action moment, such as a hit, before the animation
        /// finishes.
        /// </summary>
        void Run(IMecanimManager mecanimManager, Action onFinished);
        void Run(IMecanimManager mecanimManager, Action onFinished, Action onAction);
    }
}
