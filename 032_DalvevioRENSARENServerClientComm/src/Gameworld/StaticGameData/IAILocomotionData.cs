/*
 * Static AI locomotion settings, with one parameter set for walking and one for running.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IAILocomotionData
    {
        ILocomotionParameters Walk { get; }

        ILocomotionParameters Run { get; }
    }
}
