/*
 * Keeps a team guarding until an alarm, then runs one attack and has the rest defend. On the first
 * update every non-empty squad guards its closest area of interest. The first call to
 * SetTeamToAlarmedState sets the Alarm flag, sends one squad to attack the area under attack and
 * sets the others to defend. After that, each update tops up the attack whenever too few fighters
 * remain on it. The area under attack is mirrored into runtime data as its trigger id and restored
 * from there by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	#region MilitaryNullCommander Class
	public class MilitaryNullCommander : AnAITeamCommander
	{
		#region Declarations
        private readonly MilitaryNullCommanderRuntimeDataComponent mRuntimeData;
		#endregion Declarations


        #region Properties
        private AreaOfInterestWrapper mAreaUnderAttack;
        private AreaOfInterestWrapper AreaUnderAttack
        {
            get { return mAreaUnderAttack; }
            set
            {
                mAreaUnderAttack = value;
                // A null area stores a null id, so clearing the area also clears the saved value.
                mRuntimeData.AreaUnderAttack = value?.RuntimeAreaOfInterestTrigger.Id;
            }
        }
        #endregion Properties

        #region Constructors
        public MilitaryNullCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
            mRuntimeData = GetRuntimeData<MilitaryNullCommanderRuntimeDataComponent>();
            // The backing field is assigned directly, so restoring from the saved id does not
            // write it straight back.
            mAreaUnderAttack = GetAreaById(mRuntimeData.AreaUnderAttack);
        }
        #endregion Constructors

        #region IAITeamCommander
        public override void OnCommandAssumed() { }

        protected override void OnFirstUpdate()
        {
            //Let every non-empty squad guard its closest area of interest
            foreach (AISquad squad in AITeam.GetSquads(true).Where(squad => squad.Any()))
            {
                CommanderExtensions.Guard(squad, this.GetClosestAreaOfInterest(squad), null);
            }
        }
        #endregion IAITeamCommander    

        #region Wrapper Virtual Methods
        protected override void OnUpdate(int currentRound)
        {
            if(mRuntimeData.Alarm)
            {
                // Counts fighting agents across all squads on an Attack command. For example,
                // squads with 1 and 0 fighters sum to 1, which triggers a reinforcement.
                if (AITeam.GetSquads(false).Where(squad => squad.CurrentCommand.CommandType == AISquadCommandType.Attack).SumAotCompatible(a => a.GetFightingAgents()) <= 1)
                {
                    // Candidates are non-empty squads not already attacking; if none exist,
                    // nothing is sent this round.
                    List<AISquad> squadsToAttackArea = AITeam.GetSquads(false).Where(a => a.Any()).ToList().Where(a => a.CurrentCommand.CommandType != AISquadCommandType.Attack).ToList();
                    if (squadsToAttackArea.Any())
                    {
                        //Send a random squad
                        AISquad squad = RandomNumberGenerator.SelectRandomItem(squadsToAttackArea);
                        // With no known enemies the previous area under attack is kept; otherwise
                        // the target moves to the area closest to the first snapshot's last known
                        // position.
                        if (AITeam.AITeamMemory.KnownEnemySnapshots.Any())
                        {
                            AreaUnderAttack = this.GetClosestAreaOfInterestForLastKnownPosition(AITeam.AITeamMemory.KnownEnemySnapshots.FirstOrDefault());
                        }

                        CommanderExtensions.Attack(squad, AreaUnderAttack, 0.5f);
                    }
                }
            }
        }
        #endregion Wrapper Virtual Methods


        #region IAITeamCommanderObserver
        public override void OnAgentDied(IAIAgent deadAgent)
        {
            
        }

        public override void OnAgentRemoved(IAIAgent aiAgent)
        {
           
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            
        }
        #endregion IAITeamCommanderObserver

        protected override void SetTeamToAlarmedState(IAIAgent reporter)
        {
            // Makes the alarm one-shot. Later reports do not re-task squads, and OnUpdate takes
            // over the reinforcement from here.
            if (!mRuntimeData.Alarm)
            {
                mRuntimeData.Alarm = true;
                base.SetTeamToAlarmedState(null);

                //Determine defending / attacking squad
                AISquad attackerSquad = reporter != null ? AITeam.GetSquads(true).FirstOrDefault(a => a.Contains(reporter)) : AITeam.GetSquads(false).FirstOrDefault(a => a.Any());

                //Set position under attack
                if (reporter != null)
                {
                    // A reporter outside every area yields null here, which the check below
                    // replaces with the area closest to the attacking squad.
                    AreaUnderAttack = this.GetContainingAreaOfInterest(reporter);
                }

                // Also covers a null reporter: a previously stored area is reused, and only a
                // missing one is recomputed.
                if (AreaUnderAttack == null)
                {
                    AreaUnderAttack = this.GetClosestAreaOfInterest(attackerSquad);
                }

                CommanderExtensions.Attack(attackerSquad, AreaUnderAttack, 0.5f);

                //Let others defend
                foreach (AISquad squad in AITeam.GetSquads(true).Where(a => !Equals(a, attackerSquad) && a.Any()).ToList())
                {
                    // A squad keeps the area of its current command if it has one, so defenders
                    // stay where they were posted.
                    AreaOfInterestWrapper currentArea = squad.CurrentCommand.AreaOfInterest ?? this.GetClosestAreaOfInterest(squad);

                    //Defend the same area
                    CommanderExtensions.Defend(squad, currentArea, null);
                }
            }   
        }
	}
	#endregion MilitaryNullCommander Class
}
