using System;

namespace RENSAREN.Client.Interfaces.UserInterface.MatchmakingPanel
{
    /// <summary>
    /// The match the player asked to join from the matchmaking panel: players and teams, the map,
    /// and whether the search is random.
    /// </summary>
    public class JoinMissionEventArgs : EventArgs
    {
        public int NumberOfPlayers { get; private set; }
        public int NumberOfTeams { get; private set; }
        public string MapName { get; private set; }
        public bool RandomSearch { get; private set; }

        public JoinMissionEventArgs(int numberOfPlayers, int numberOfTeams, string mapName, bool randomSearch)
        {
            NumberOfPlayers = numberOfPlayers;
            NumberOfTeams = numberOfTeams;
            MapName = mapName;
            RandomSearch = randomSearch;
        }
    }
}
