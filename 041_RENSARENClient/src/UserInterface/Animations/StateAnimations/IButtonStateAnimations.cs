/*
 * Holds one animation chain for each button state (inactive, mouse-over and pressed) and a single
 * Reset for the whole set.
 */
namespace RENSAREN.Client.UserInterface.Animations.StateAnimations
{
    public interface IButtonStateAnimations
    {
        IAnimationChain Inactive { get; }
        IAnimationChain MouseOver { get; }
        IAnimationChain Pressed { get; }
        void Reset();
    }
}
