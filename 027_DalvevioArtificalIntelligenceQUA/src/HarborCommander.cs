/*
 * Runs the harbor map's AI commander: a two-phase defence that moves from the harbor area to the
 * jetty, plus a boat-loading routine in which one guard walks the ShipLoadingRoute patrol as drug
 * carrier. Map events drive the routine. SendBlacksToPosition posts a black merc at the jetty and
 * picks the first carrier, and OnUpdate tries to pick a new one whenever the carrier dies before
 * the boat is loaded. BoatIsLoaded moves the carrier into a combat squad guarding the jetty. The
 * carrier's entity id, the loaded flag and an all-guards-dead flag live in
 * HarborCommanderRuntimeDataComponent, which OnAgentAdded and InitLoadedOrNewGame read to restore
 * the carrier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENSAREN.Core.Compatibility.Logging;

using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Goals;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public sealed class HarborCommander : BlackMercBaseCommander
    {
        private const string DIALOG_ALARM_HARBOR = "03-02_Harbor/Custom/AlarmHarbor";
        private const string DIALOG_ALARM_JETTY = "03-02_Harbor/Custom/AlarmJetty";
        private const string DIALOG_LOAD_BOAT = "03-02_Harbor/Custom/LoadBoat";
        private const string DIALOG_LOAD_BOAT_AGAIN = "03-02_Harbor/Custom/LoadBoatAgain";
        private const string DIALOG_PROTECT_BOAT = "03-02_Harbor/Custom/ProtectBoat";
        private const string DIALOG_FLEE_TO_BOAT = "03-02_Harbor/Custom/FleeToBoat";
        /// <summary>
        /// Jetty area, used as the defend area of both phases and as the area the carrier guards
        /// once the boat is loaded.
        /// </summary>
        private readonly AreaOfInterestWrapper mAreaOfIntrestJetty;
        private readonly HarborCommanderRuntimeDataComponent mRuntimeData;

        /// <summary>
        /// Filled from the commander squad in the order agents are added; a third agent from that
        /// squad would overwrite mBlackmercTwo.
        /// </summary>
        private IAIAgent mBlackmercOne;
        private IAIAgent mBlackmercTwo;

        private IAIAgent mDrugCarrier;
        /// <summary>
        /// Setting the carrier also writes its entity id, or -1 for null, into runtime data, and
        /// OnAgentAdded compares against that id to restore the reference.
        /// </summary>
        private IAIAgent DrugCarrier
        {
            get
            {
                return mDrugCarrier;
            }
            set
            {
                mDrugCarrier = value;
                mRuntimeData.DrugCarrier = value != null ? value.Entity.Id : -1;
            }
        }


        public HarborCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            mRuntimeData = GetRuntimeData<HarborCommanderRuntimeDataComponent>();
            mMinimumAttackerCount = 4;
            var areaOfInterestHarbor = this.GetAreaOfInterest("AoI_Harbor");
            mAreaOfIntrestJetty = this.GetAreaOfInterest("AoI_Jetty");

            var phaseOne = new PhaseData
            {
                TriggerArea = areaOfInterestHarbor,
                AttackArea = areaOfInterestHarbor,
                DefendArea = mAreaOfIntrestJetty,
                OnExecute = ExecutePhaseOne
            };

            var phaseTwo = new PhaseData
            {
                TriggerArea = mAreaOfIntrestJetty,
                AttackArea = mAreaOfIntrestJetty,
                DefendArea = mAreaOfIntrestJetty,
                OnExecute = ExecutePhaseTwo
            };

            // Only phase one lists a transition, so the commander can move from harbor to jetty,
            // while phase two gets no transitions here.
            phaseOne.AllowedTransitions = new[] { phaseTwo };

            SetPhases(new[] { phaseOne, phaseTwo }, phaseOne);
            
            SubscribeTo("BoatIsLoaded", BoatIsLoaded);
            SubscribeTo("SendBlacksToPosition", SendBlacksToPosition);
            // These handlers drop the matching merc's patrol goal only while TrackedEntities still
            // reports that merc alive; a dead merc is left untouched.
            SubscribeTo("RemovePatrolBlack1", () =>
            {
                if (TrackedEntities[mBlackmercOne].IsAlive)
                    mBlackmercOne.RemovePatrolGoal();
            });
            SubscribeTo("RemovePatrolBlack2", () =>
            {
                if (TrackedEntities[mBlackmercTwo].IsAlive)
                    mBlackmercTwo.RemovePatrolGoal();
            });

            // After a black merc dies, the physical commander may need to be tracked again.
            SubscribeTo("BlackMercDied", RetrackPhysicalCommander);
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            base.OnAgentAdded(aiAgent);

            // Restores the carrier after loading by matching the saved id; the backing field is
            // set directly, so the stored id is not written again.
            if (aiAgent.Entity.Id == mRuntimeData.DrugCarrier)
            {
                mDrugCarrier = aiAgent;
                TrackedEntities.Track(DrugCarrier);
            }

            // The first commander-squad agent becomes mBlackmercOne and the next becomes
            // mBlackmercTwo.
            if (aiAgent.AISquad.SquadID == MapInfos.Map_03_02_Harbor.SquadIds.Commander.Name)
            {
                if (mBlackmercOne == null)
                {
                    mBlackmercOne = aiAgent;
                    TrackedEntities.Track(mBlackmercOne);
                }
                else
                {
                    mBlackmercTwo = aiAgent;
                    TrackedEntities.Track(mBlackmercTwo);
                }
            }
        }

        protected override void OnUpdate(int currentRound)
        {
            base.OnUpdate(currentRound);
            // Until BoatIsLoaded sets the flag, a dead carrier is replaced; after that, the
            // carrier's death is ignored.
            if (!mRuntimeData.BoatIsLoaded && DrugCarrier != null && !TrackedEntities[DrugCarrier].IsAlive)
                FindAnotherDrugCarrier();
        }


        private void SendBlacksToPosition()
        {
            // Only one merc is sent: mBlackmercOne if alive, otherwise mBlackmercTwo, and neither
            // moves if both are dead.
            if (TrackedEntities[mBlackmercOne].IsAlive)
                mBlackmercOne.AISquad.Defend(this.GetAreaOfInterest("AoI_Jetty"), Tags.GuardPoint.DefendAttacker);
            else if (TrackedEntities[mBlackmercTwo].IsAlive)
                mBlackmercTwo.AISquad.Defend(this.GetAreaOfInterest("AoI_Jetty"), Tags.GuardPoint.DefendAttacker);

            // The loading dialog and the first carrier assignment both need a living physical
            // commander.
            if (IsPhysicalCommanderAlive())
            {
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_LOAD_BOAT);
                AssignDrugCarrier();
            }
        }

        private void FindAnotherDrugCarrier()
        {
            // With the physical commander dead nothing changes, so OnUpdate repeats this call
            // every round while the old carrier stays dead.
            if (IsPhysicalCommanderAlive())
            {
                // The dead carrier's patrol goal is removed before another agent takes over the
                // route.
                if (DrugCarrier != null)
                    DrugCarrier.RemovePatrolGoal();
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_LOAD_BOAT_AGAIN);
                AssignDrugCarrier();
            }
        }

        public override void InitLoadedOrNewGame()
        {
            var jettyArea = GetAreaById("AoI_Jetty");
            var patrolRoute = GetPatrolRouteByID("ShipLoadingRoute");

            // Distances are measured from the first point of ShipLoadingRoute, so the guard
            // nearest the route start becomes the carrier.
            var routeStart = patrolRoute.RuntimePatrolRoute.RuntimePatrolPoints.First().Position;
            // Candidates are the members of every squad not tagged Commander, flattened into one
            // list.
            var squads = AITeam
                .GetSquadsWithMembers(true)
                .Where(s => !s.Tags.Contains(Tags.SquadTags.Commander))
                .ToArray();
            var agents = new List<IAIAgent>();
            foreach (var s in squads)
                agents.AddRange(s);
            var closestAgent = jettyArea.GetClosestAgentFromList(routeStart, agents);
            // Skipped when a carrier already exists, for example one restored from the saved id,
            // or when the boat is already loaded.
            if (closestAgent != null && DrugCarrier == null && !mRuntimeData.BoatIsLoaded)
            {
                AITeam.GetSquadsWithAnyTag(Tags.SquadTags.Special).First()
                    ?.AddAgent(closestAgent);
                closestAgent.AddPatrolGoal(patrolRoute);
                closestAgent.SetRole(AIAgentRoles.Basic);
                DrugCarrier = closestAgent;
                TrackedEntities.Track(DrugCarrier);
                // Noise and visual reaction components stay switched off while the agent carries,
                // and BoatIsLoaded switches them back on.
                GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<NoiseReactionComponent>(DrugCarrier.Entity);
                GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<VisualReactionComponent>(DrugCarrier.Entity);
            }
        }

        private void AssignDrugCarrier()
        {
            var patrolRoute = GetPatrolRouteByID("ShipLoadingRoute");
            var routeStart = patrolRoute.RuntimePatrolRoute.RuntimePatrolPoints.First().Position;
            var jettyArea = GetAreaById("AoI_Jetty");
            var squads = AITeam
                .GetSquadsWithMembers(true)
                .Where(s => !s.Tags.Contains(Tags.SquadTags.Commander))
                .ToArray();
            var agents = new List<IAIAgent>();
            foreach (var s in squads)
                agents.AddRange(s);

            // With no non-commander agents left, the carrier is cleared and AllGuardsDead is
            // recorded for BoatIsLoaded's dialog choice. Gameworld status value 2 is also set to
            // 0.
            if (agents.Count == 0)
            {
                DrugCarrier = null;
                mRuntimeData.AllGuardsDead = true;
                SetGameworldStatusValue(GameLogicIDs.GameworldStatusValues.StatusValue_2, 0);
                return;
            }

            var closestAgent = jettyArea.GetClosestAgentFromList(routeStart, agents);
            // The chosen agent leaves its current squad before joining the Special-tagged squad.
            // It then gets the route, the Basic role and tracking.
            closestAgent.AISquad.RemoveAgent(closestAgent);
            AITeam.GetSquadsWithAnyTag(Tags.SquadTags.Special).First()
                .AddAgent(closestAgent);
            closestAgent.AddPatrolGoal(patrolRoute);
            closestAgent.SetRole(AIAgentRoles.Basic);
            DrugCarrier = closestAgent;
            TrackedEntities.Track(DrugCarrier);
            GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<NoiseReactionComponent>(DrugCarrier.Entity);
            GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<VisualReactionComponent>(DrugCarrier.Entity);
        }

        private void BoatIsLoaded()
        {
            // Set first, so OnUpdate stops replacing the carrier even if the steps below return
            // early.
            mRuntimeData.BoatIsLoaded = true;
            if (IsPhysicalCommanderAlive() && (DrugCarrier != null))
            {
                // Uses FleeToBoat when AssignDrugCarrier found no guards left, and ProtectBoat
                // otherwise.
                if (mRuntimeData.AllGuardsDead)
                    this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_FLEE_TO_BOAT);
                else
                    this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_PROTECT_BOAT);
            }

            if (DrugCarrier != null && TrackedEntities[DrugCarrier].IsAlive)
            {
                AISquad from = DrugCarrier.AISquad;
                // The carrier joins the first squad tagged both Defender and Attacker; if none
                // exists, the error is logged and the carrier keeps its squad and patrol.
                AISquad to = AITeam.GetSquads().FirstOrDefault(s =>
                    s.Tags.Contains(Tags.SquadTags.Defender)
                    && s.Tags.Contains(Tags.SquadTags.Attacker));
                if (to == null)
                {
                    Logger.Debug.Error(string.Format("Could not find any Squads with Tags {0} and {1}",
                        Tags.SquadTags.Defender, Tags.SquadTags.Attacker));
                    return;
                }

                from.RemoveAgent(DrugCarrier);
                to.AddAgent(DrugCarrier);

                // The order of these steps is patrol ends, squad guards the jetty, awareness
                // follows the alarm state, and reactions come back on.
                DrugCarrier.RemovePatrolGoal();
                DrugCarrier.AISquad.Guard(mAreaOfIntrestJetty);
                SetDrugCarrierAwareness();
                GameworldInstance.MetaSystemsContext.EntitySystem.ReactivateComponents<NoiseReactionComponent>(DrugCarrier.Entity);
                GameworldInstance.MetaSystemsContext.EntitySystem.ReactivateComponents<VisualReactionComponent>(DrugCarrier.Entity);
            }
            
        }

        /// <summary>
        /// Sets the carrier's awareness to Alarmed when the inherited mAlarm flag is set and to
        /// Unaware otherwise; with no carrier it does nothing.
        /// </summary>
        private void SetDrugCarrierAwareness()
        {
            if (DrugCarrier != null)
            {
                var awarenessState = GameworldInstance.MetaSystemsContext.EntitySystem.GetComponent<AwarenessStateComponent>(DrugCarrier.Entity);
                if (mAlarm)
                    GameworldInstance.MetaSystemsContext.StateSystem.ChangeState(DrugCarrier.Entity, awarenessState, GameLogicIDs.States.AwarenessAlarmed);
                else
                    GameworldInstance.MetaSystemsContext.StateSystem.ChangeState(DrugCarrier.Entity, awarenessState, GameLogicIDs.States.AwarenessUnaware);
            }
        }

        /// <summary>
        /// Calls TrackPhysicalCommander only when the currently tracked physical commander is no
        /// longer alive.
        /// </summary>
        private void RetrackPhysicalCommander()
        {
            if (!IsPhysicalCommanderAlive())
                TrackPhysicalCommander();
        }



        /// <summary>
        /// Each phase handler plays its alarm dialog through the physical commander and stays
        /// silent once that commander is dead.
        /// </summary>
        private void ExecutePhaseOne()
        {
            if (IsPhysicalCommanderAlive())
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_ALARM_HARBOR);
        }

        private void ExecutePhaseTwo()
        {
            if (IsPhysicalCommanderAlive())
                this.TriggerDialogActivity(GetPhysicalCommander(), DIALOG_ALARM_JETTY);
        }
    }
}
