/*
 * Four animation states, and Idle is the zero default value.
 */
namespace RENSAREN.Content.EffectTest
{
    public enum AnimationState
    {
        Idle,
        HalfCover,
        FullCover,
        Running
    }
}
