/*
 * Formats the player names and the mission name as a context string for log messages.
 */
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class SimulationLogContext
    {
        public string[] Players { get; set; }
        public string MissionName { get; set; }

        public override string ToString()
        {
            // A null Players becomes an empty array, so the Players entry is an empty string and
            // Join never gets null.
            var players = Players ?? new string[0];
            var res = new LogContextBuilder();
            res.Append("Players", string.Join(", ", players));
            res.Append("Mission", MissionName);
            return res.ToString();
        }
    }
}
