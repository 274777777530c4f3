/*
 * Contract for forced movement that is advanced by normalized time and then ended.
 */
namespace RENSAREN.Content.Effects
{
    interface IForcedMovementBehaviour
    {
        void Update(float normalizedTime);
        void End();
    }
}
