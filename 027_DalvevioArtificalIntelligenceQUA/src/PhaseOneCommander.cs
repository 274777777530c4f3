/*
 * Sets up a commander with no phases or event handlers of its own: BaseCommander given an extra
 * 0.5f constructor argument and a minimum attacker count of 1.
 */
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class PhaseOneCommander : BaseCommander
	{
		public PhaseOneCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator, 0.5f)
		{
		    // Lower than the 4 that HarborCommander and PrisonCommander set.
		    mMinimumAttackerCount = 1;
		}
    }
}
