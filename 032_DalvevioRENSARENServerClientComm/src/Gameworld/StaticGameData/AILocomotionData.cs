/*
 * Holds two settable locomotion parameter sets, one for walking and one for running, which
 * GameData takes from the composite as a component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class AILocomotionData : IAILocomotionData
    {
        public ILocomotionParameters Walk { get; set; }
        public ILocomotionParameters Run { get; set; }

        public AILocomotionData()
        {

        }
    }
}
