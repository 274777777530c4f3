namespace RENSAREN.ServerClientCommons.Gameworld
{
    using System.Linq;

    using RENSAREN.Core.Compability.Logging;

    /// <summary>
    /// Logging context for a simulation/missioninstance.
    /// </summary>
    public class SimulationLogContext
    {
        /// <summary>
        /// Gets or sets the players in the simulation.
        /// The string should uniquely identify the player.
        /// </summary>
        public string[] Players { get; set; }

        /// <summary>
        /// Gets or sets the name of the mission.
        /// For logging purposes.
        /// Should uniquely identify the mission for which this
        /// context applies.
        /// </summary>
        public string MissionName { get; set; }


        /// <summary>
        /// Returns as string, representing this context.
        /// </summary>
        /// <returns>A string representation of this context.</returns>
        public override string ToString()
        {
            // A null player list is logged as an empty entry rather than throwing inside
            // string.Join.
            var players = this.Players ?? new string[0];

            var logContextBuilder = new LogContextBuilder();
            logContextBuilder.Append("Players", string.Join(", ", players));
            // MissionName is passed as is and may be null.
            logContextBuilder.Append("Mission", this.MissionName);

            return logContextBuilder.ToString();
        }
    }
}
