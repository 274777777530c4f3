/*
 * Sends every squad that has members to defend the jetty area of interest with a commander guard
 * point, once, on the first update where such squads exist.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class HarborBlackMercCommander : BlackMercBaseCommander
	{
        /// <summary>
        /// Set inside the loop, so it stays false while no squad has members, and the orders are
        /// tried again on the next update.
        /// </summary>
        private bool mAlreadyAssignSquadCommand; 

		public HarborBlackMercCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
		}
        protected override void OnUpdate(int currentRound)
        {
            base.OnUpdate(currentRound);

            if (!mAlreadyAssignSquadCommand)
                foreach (var squad in AITeam.GetSquadsWithMembers())
                {
                    mAlreadyAssignSquadCommand = true;
                    squad.Defend(this.GetAreaOfInterest("AoI_Jetty"), GuardPoint.Commander);
                }
        }
	}
}
