/*
 * Locomotion gaits; zero is Undefined, so a default value means no gait was chosen.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public enum MovementType
    {
        Undefined = 0,
        Run = 1,
        Walk = 2,
    }
}
