/*
 * Re-tasks reinforcement agents by their squad's tags. If the physical commander is dead, or the
 * squad is not currently guarding, the agent falls back to the default respawn behaviour or is
 * left alone. Otherwise the squad attacks or defends the physical commander's area, or the default
 * attack or defend area when no such area is found.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	#region GuardBaseCommander Class
    public class GuardBaseCommander : BaseCommander 
    {
		public GuardBaseCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator, 0.5f)
		{
		}
        protected override void ReInforcementsBehaviour(IAIAgent aiAgent)
        {
            // With no living physical commander there is no area to rally around, so the base
            // respawn default is used instead.
            if (!IsPhysicalCommanderAlive())
            {
                OnRespawnAddedDefaultBehaviour(aiAgent);
                return;
            }
            // Only squads already on a Guard command are re-tasked; any other command is kept.
            if (aiAgent.AISquad.CurrentCommand.CommandType == AISquadCommandType.Guard)
            {
                ReInforcementBehaviour(aiAgent);
            }
        }

		private void ReInforcementBehaviour(IAIAgent aiAgent)
		{
			bool isAttacker = aiAgent.AISquad.Tags.Contains(SquadTags.Attacker);
			bool isDefender = aiAgent.AISquad.Tags.Contains(SquadTags.Defender);
			// These flags are mutually exclusive. Attacker only gives attacker, Defender only
			// gives defender, both tags give mixed, and neither tag falls through to the logged
			// default at the end.
			bool attacker = isAttacker && !isDefender;
			bool defender = isDefender && !isAttacker;
			bool mixed = isAttacker && isDefender;
			AreaOfInterestWrapper physicalCommanderArea = GetPhysicalCommanderArea();
			// The physical commander's area takes priority for both roles; the defaults apply only
			// when that lookup returns null.
			AreaOfInterestWrapper attackArea = physicalCommanderArea ?? DefaultAttackArea;
			AreaOfInterestWrapper defendArea = physicalCommanderArea ?? DefaultDefendArea;
			if (attacker)
			{
				SetSquadsToAttackArea(mDefaultFlankerRatio, attackArea, new AISquad[]
				{
					aiAgent.AISquad
				});
				return;
			}
			if (defender)
			{
				SetSquadsToDefendArea(defendArea, new AISquad[]
				{
					aiAgent.AISquad
				});
				return;
			}
			if (mixed)
			{
				SetSquadsToDefendArea(defendArea, new AISquad[]
				{
					aiAgent.AISquad
				});
				// After being set to defend, the same single squad is passed as the only candidate
				// to the random attack selection, using the attack area.
				SetRandomAttackSquadToAttack(new AISquad[]
				{
					aiAgent.AISquad
				}, attackArea);
				return;
			}
			// An untagged squad still gets a defend order, so it is never left idle, and the
			// missing tags are reported through the error log.
			SetSquadsToDefendArea(defendArea, new AISquad[]
			{
				aiAgent.AISquad
			});
			Logger.Default.Error(string.Format("{0}, {1}: Respawn squad '{2}' has no attacker/defender tags set!", "GuardBaseCommander", "ReInforcementBehaviour", aiAgent.AISquad.SquadID));
		}
	}
	#endregion GuardBaseCommander Class
}
