/*
 * Runs the prison map's AI commander through four phases that fall back from outside to the walls,
 * then inside, then a defensive position, each phase playing a commander dialog. The first alarm
 * raised while the physical commander lives sets KillingHasStarted in runtime data and triggers
 * goalomat activities; one of these runs only if the tracked executioner is alive. When the
 * executioner arrives in the default squad, every squad is retagged Attacker and Defender and that
 * squad attacks the defensive position. KillingHasStarted reapplies the retagging on load. Map
 * events move the commander and Default squads between areas.
 */
using System.Linq;

using RENSAREN.Core.Compatibility.Logging;

using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public sealed class PrisonCommander : BlackMercBaseCommander
	{
		private const string DIALOG_PHASE_ONE = "02-02_Prison/Commander/DefendWall";
		private const string DIALOG_PHASE_TWO = "02-02_Prison/Commander/AtWall";
		private const string DIALOG_PHASE_THREE = "02-02_Prison/Commander/WallBreached";
        /// <summary>
        /// Entity identifier used both to recognise the executioner agent and to look it up in
        /// TrackedEntities.
        /// </summary>
        private const int PRISON_EXECUTIONER_IDENTIFIER = 721229;

        private readonly PrisonCommanderRuntimeDataComponent mRuntimeData;

        public PrisonCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
            mRuntimeData = GetRuntimeData<PrisonCommanderRuntimeDataComponent>();
            mMinimumAttackerCount = 4;
            var areaOfInterestWalls = this.GetAreaOfInterest("AoI_Walls");
            var areaOfIntererestOutside = this.GetAreaOfInterest("AoI_Outside");
            var areaOfIntrestInside = this.GetAreaOfInterest("AoI_Inside");
            var areaOfInterestLockPosition = this.GetAreaOfInterest("AoI_DefensivePosition");

            var phaseOne = new PhaseData
            {
                TriggerArea = areaOfIntererestOutside,
                AttackArea = areaOfIntererestOutside,
                DefendArea = areaOfInterestWalls,
                OnExecute = ExecutePhaseOne
            };

            var phaseTwo = new PhaseData
            {
                TriggerArea = areaOfInterestWalls,
                AttackArea = areaOfInterestWalls,
                DefendArea = areaOfIntrestInside,
                OnExecute = ExecutePhaseTwo
            };
            var phaseThree = new PhaseData
            {
                TriggerArea = areaOfIntrestInside,
                AttackArea = areaOfIntrestInside,
                DefendArea = areaOfInterestLockPosition,
                OnExecute = ExecutePhaseThree
            };
            // The last phase holds the defensive position in every role and reuses the phase-three
            // dialog.
            var phaseFour = new PhaseData
            {

                TriggerArea = areaOfInterestLockPosition,
                AttackArea = areaOfInterestLockPosition,
                DefendArea = areaOfInterestLockPosition,
                OnExecute = ExecutePhaseThree
            };

            // Phase one may skip straight to any later phase, and phase two may move to either of
            // the last two; phases three and four get no transitions here.
            phaseOne.AllowedTransitions = new[] { phaseTwo, phaseThree, phaseFour };
            phaseTwo.AllowedTransitions = new[] { phaseThree, phaseFour };

            // The second argument is phaseThree, whereas HarborCommander passes its first phase in
            // that place.
            SetPhases(new[] { phaseOne, phaseTwo, phaseThree, phaseFour }, phaseThree);

            // CommanderFinished sends the commander squad to guard the defensive position.
            // PrisonersDead moves the Default squad to defend inside, and CivillianPackDead moves
            // it to the walls.
            SubscribeTo("CommanderFinished", CommanderGuard);
            SubscribeTo("PrisonersDead", ContinueAttackingCivillians);
            SubscribeTo("CivillianPackDead", FinishAttackingCivillians);
		}

        public override void InitLoadedOrNewGame()
        {
            base.InitLoadedOrNewGame();
            // KillingHasStarted is kept in runtime data, so a loaded game gets the same squad
            // retagging again, applied after the base setup.
            if (mRuntimeData.KillingHasStarted)
                SwitchExecutionerGoal();
        }

        private void SwitchExecutionerGoal()
        {
            // Each squad with members has all its tags cleared and then gets Attacker and
            // Defender.
            foreach (var squad in AITeam.GetSquadsWithMembers(true))
            {
                // Tags are copied to a list first, so removing from squad.Tags does not alter the
                // collection being enumerated.
                foreach (var tag in squad.Tags.ToList())
                    squad.Tags.Remove(tag);
                squad.Tags.Add(Tags.SquadTags.Attacker);
                squad.Tags.Add(Tags.SquadTags.Defender);
            }
        }

        private void CommanderGuard()
        {
            AITeam.GetSquadsByID(Map_02_02_Prison.SquadIds.Commander.Name)
                .Guard(this.GetAreaOfInterest("AoI_DefensivePosition"), null);
        }

        private void ContinueAttackingCivillians()
        {
            AITeam.GetSquadsByID("Default").Defend(
                this.GetAreaOfInterest("AoI_Inside"), Tags.GuardPoint.Commander);
        }

        private void FinishAttackingCivillians()
        {
            AITeam.GetSquadsByID("Default").Defend(
                this.GetAreaOfInterest("AoI_Walls"), Tags.GuardPoint.Commander);
        }

        protected override void OnSetTeamToAlarmedState(IAIAgent reportingAgent = null)
        {
            base.OnSetTeamToAlarmedState(reportingAgent);
            // Runs once: KillingHasStarted is set before the activities fire and is never cleared
            // here. If the physical commander is dead at the first alarm, a later alarm can still
            // run this block.
            if (IsPhysicalCommanderAlive() && !mRuntimeData.KillingHasStarted)
            {
                mRuntimeData.KillingHasStarted = true;
                this.TriggerGoalomatActivity("Activity:AlarmRaised");
                // SwitchTeam fires only while the executioner tracked in OnAgentAdded is alive.
                if (TrackedEntities[PRISON_EXECUTIONER_IDENTIFIER].IsAlive)
                {
                    this.TriggerGoalomatActivity("Activity:SwitchTeam");
                }
            }
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            // An executioner arriving in the default squad is treated as having switched team,
            // while one arriving in any other squad is only tracked. The base handler runs
            // afterwards in both cases.
            var isPrisonExecutioner = aiAgent.Is(PRISON_EXECUTIONER_IDENTIFIER);
            if (isPrisonExecutioner && aiAgent.AISquad.IsDefault)
            {
                OnCommanderSwitchedTeam(aiAgent.AISquad);
            }
            else if (isPrisonExecutioner && !aiAgent.AISquad.IsDefault)
            {
                TrackedEntities.Track(PRISON_EXECUTIONER_IDENTIFIER);
            }
            base.OnAgentAdded(aiAgent);
        }

        /// <summary>
        /// Retags all squads, then sends the executioner's squad to attack the defensive position.
        /// </summary>
        private void OnCommanderSwitchedTeam(AISquad squad)
        {
            SwitchExecutionerGoal();
            squad.Attack(this.GetAreaOfInterest("AoI_DefensivePosition"), 0.5f);
        }

        /// <summary>
        /// Each phase handler plays its dialog only while the physical commander lives, and
        /// ExecutePhaseThree serves both phase three and phase four.
        /// </summary>
        private void ExecutePhaseOne()
        {
            if (IsPhysicalCommanderAlive())
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_PHASE_ONE);
        }

        private void ExecutePhaseTwo()
        {
            if (IsPhysicalCommanderAlive())
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_PHASE_TWO);
        }

        private void ExecutePhaseThree()
        {
            if (IsPhysicalCommanderAlive())
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_PHASE_THREE);
        }
	}
}
