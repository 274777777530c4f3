/*
 * Builds a match configuration through chained calls that each return the builder: humans go into
 * every non-AI team slot, AI players fill the slots still empty, and the map name is set. Build
 * copies the slots into a list, so a slot left unfilled stays null there.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;

namespace RENSAREN.Client.Matchmaking
{
    public class MatchConfigurationBuilder
    {
        private readonly ILevelData    mLevelData;
        private readonly MatchConfigurationTeam[] mTeams;

        private string mMapName;

        public MatchConfigurationBuilder(ILevelData levelData)
        {
            mLevelData = levelData;
            // The slot count comes from the team definitions, and WithHumanPlayers uses their IDs
            // as indexes into this array.
            mTeams = new MatchConfigurationTeam[levelData.TeamDefinitions.Length];
        }

        public MatchConfiguration Build()
        {
            return new MatchConfiguration
            {
                Mapname = mMapName,
                Teams = mTeams.ToList()
            };
        }

        public MatchConfigurationBuilder FillEmptySlotsWithAIPlayers()
        {
            for (int i = 0; i < mTeams.Length; i++)
            {
                if (mTeams[i] == null)
                {
                    var aiPlayer = new AIControlledPlayer();
                    mTeams[i] = new MatchConfigurationTeam(aiPlayer) {ID = i};
                }
            }

            return this;
        }


        public MatchConfigurationBuilder WithHumanPlayers(int[] humandPlayerIds)
        {
            foreach (var teamDefinition in mLevelData.TeamDefinitions)
            {
                if (teamDefinition.AIControlled)
                    continue;

                var players = humandPlayerIds.Select(humanPlayerId => new HumanPlayer {ID = humanPlayerId}).ToList();
                // Each human team gets new players for the whole ID list, so IDs {3, 5} put
                // players 3 and 5 on every human team.
                mTeams[teamDefinition.ID] = new MatchConfigurationTeam(players.ToArray()) {ID = teamDefinition.ID};
            }

            return this;
        }

        public MatchConfigurationBuilder WithMapName(string mapName)
        {
            mMapName = mapName;
            return this;
        }
    }
}
