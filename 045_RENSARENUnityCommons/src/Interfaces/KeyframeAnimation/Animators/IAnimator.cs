/*
 * An updateable animator that receives keys at integer time positions.
 */
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;

namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators
{
    public interface IAnimator : IUpdateable
    {
        void AddKey(int time, IKey key);
    }
}
