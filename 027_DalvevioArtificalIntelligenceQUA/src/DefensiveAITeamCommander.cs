/*
 * Sets guard quotas for each area of interest when the commander takes over, then on each update
 * collects the team's idle squads and hands each one to a per-squad command chooser.
 * OnCommandAssumed writes into the areas' MinOccupiedGuardPoints maps, and OnUpdate works only
 * from GetIdleSquads. The three agent events are left as empty overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders 
{
    #region DefensiveAITeamCommander Class
    public class DefensiveAITeamCommander : AnAgentAITeamCommander
    {
		public DefensiveAITeamCommander(IAIAgent aiAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiAgent, aiTeam, gameworldInstance, randomNumberGenerator)
		{
		}
        #region IAITeamCommander Implementation
        public override void OnCommandAssumed()
        {
            // Each tag key's minimum becomes the number of the area's guard points that carry that
            // tag. For example, with guard points tagged {A}, {A,B} and {B}, both A and B become
            // 2. The keys are copied to a list first so the loop does not enumerate the collection
            // it is writing into.
            AreasOfInterest.Apply(a => a.MinOccupiedGuardPoints.Keys.ToList().ForEach(guardTag => a.MinOccupiedGuardPoints[guardTag] = (from b in a.GuardPoints where b.GuardPointTags.Contains(guardTag) select b).Count()));
        }

        protected override void OnFirstUpdate() { }

        protected override void OnUpdate(int currentRound)
        {
            // Idle squads are recomputed every round, so a squad that goes idle is picked up on
            // the next update without extra bookkeeping.
            IEnumerable<AISquad> idleSquads = GetIdleSquads();

            foreach (AISquad squad in idleSquads)
            {
                ChooseCommandForSquad(squad);
            }
        }

		private void ChooseCommandForSquad(AISquad squad)
		{

		}
        #endregion IAITeamCommander Implementation

        public override void OnAgentAdded(IAIAgent aiAgent) { }

        public override void OnAgentDied(IAIAgent deadAgent) { }

        public override void OnAgentRemoved(IAIAgent aiAgent) { }
	}
	#endregion DefensiveAITeamCommander Class
}
