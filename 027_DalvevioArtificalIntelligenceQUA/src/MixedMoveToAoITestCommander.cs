/*
 * Test commander that, on its first update, sends defender-tagged squads to defend the first area
 * of interest and attacker-tagged squads to attack it with a ratio of 0.5.
 */
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class MixedMoveToAoITestCommander : BaseCommander
	{
		public MixedMoveToAoITestCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator, 0.5f)
		{
		}

		protected override void OnFirstUpdate()
		{
			foreach (AISquad squad in AITeam.GetSquads())
			{
				// A squad with both tags only defends because of the continue, and a squad with
				// neither tag gets no order. First throws if there are no areas of interest.
				if (squad.Tags.Contains(SquadTags.Defender))
				{
					squad.Defend(AreasOfInterest.First());
					continue;
				}
				else if (squad.Tags.Contains(SquadTags.Attacker))
				{
					squad.Attack(AreasOfInterest.First(), 0.5f);
				}
			}
		}
	}
}
