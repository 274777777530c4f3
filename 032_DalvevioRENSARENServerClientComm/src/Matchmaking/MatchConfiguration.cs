/*
 * Holds a map name and a list of teams; the constructor starts Teams empty, so callers can add
 * teams without a null check.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{
    public class MatchConfiguration
    {
        public string Mapname { get; set; }

        public List<MatchConfigurationTeam> Teams { get; set; }

        public MatchConfiguration()
        {
            Teams = new List<MatchConfigurationTeam>();
        }
    }
}
