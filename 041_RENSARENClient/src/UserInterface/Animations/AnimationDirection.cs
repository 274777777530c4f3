/*
 * Enum with two values, Forward and Backward, passed as the direction argument to
 * IAnimationBinding.Start.
 */
namespace RENSAREN.Client.UserInterface.Animations
{
    public enum AnimationDirection
    {
        Forward,
        Backward
    }
}
