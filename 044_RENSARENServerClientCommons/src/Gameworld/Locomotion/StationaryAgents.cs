/*
 * Finds which stationary agent, if any, blocks a given grid position.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class StationaryAgents
    {
        private readonly IEnumerable<StationaryAgent> mStationaryAgents;

        public StationaryAgents(IEnumerable<StationaryAgent> stationaryAgents)
        {
            mStationaryAgents = stationaryAgents;
        }

        public ISimulationParticipant CheckForCollision(IntVector2D newPosition)
        {
            // Returns the first agent whose blocked cells include newPosition, or the default
            // value when none does. An agent covering several cells matches on any one of them.
            return mStationaryAgents.FirstOrDefaultAotCompatible(a => a.BlockedPositions.Any(b => b == newPosition));
        }
    }
}
