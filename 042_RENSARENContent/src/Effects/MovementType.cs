/*
 * Two movement modes, and Default, being zero, is what unset fields hold.
 */
namespace RENSAREN.Content.Effects
{
    public enum MovementType
    {
        Default,
        WithAnimations,
    }
}
