/*
 * Drives an AI team's squads between a calm guard mode and an alarmed mode in which squads defend
 * a default area and attack a chosen one. The alarm flag, default area ids, minimum attacker
 * count, current phase index and per-entity respawn bookkeeping live in a runtime data component,
 * and the area properties mirror their ids into it. Raising the alarm runs once: it commands the
 * defenders, then either starts the phase evaluation loop or issues default alarm commands, and
 * always starts the attacker reevaluation loop. Both loops reschedule themselves through turn
 * events registered in the constructor. Derived commanders supply phases through SetPhases and can
 * override the respawn, reinforcement and alarm hooks.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ArtificalIntelligence.QUATAZA.Hierarchy;
    using ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
    using ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
    using ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

    using Dalvevio.Core.Compatibility.AoT;

    using global::RENSAREN.Core.Compatibility.Logging;

    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

    using Components;

    /// <summary>
    /// Squads are sorted by their Attacker, Defender and Inactive tags. A squad can carry both
    /// Attacker and Defender; it then defends and is also a candidate for topping up the attacker
    /// count.
    /// </summary>
    public class BaseCommander : AnAIMapCommander
    {
        #region settings
        // define which threat levels should qualify for specific map area combat mode
        protected const float AI_STATE_UNAWARE = -1;
        protected const float AI_STATE_SUSPICIOUS = 0;
        protected const float AI_STATE_AWARE = 1;
        protected const float AI_STATE_PACIFIED = 2;

        /// <summary>
        /// Flanker ratio handed to every Attack call issued through SetSquadsToAttackArea; it is
        /// fixed by the constructor argument.
        /// </summary>
        protected readonly float mDefaultFlankerRatio;//0.5f

        /// <summary>
        /// Turns between runs of both self-rescheduling loops, attacker reevaluation and phase
        /// evaluation.
        /// </summary>
        private const Int32 REEVALUATE_TURN_DELTA = 1;//how often to reevaluate attackers

        #endregion

        /// <summary>
        /// Backing store for the alarm flag, the minimum attacker count, the default area ids, the
        /// current phase index and the per-entity bookkeeping sets. The area wrappers themselves
        /// are cached in fields, and only their ids are kept here.
        /// </summary>
        private readonly Components.BaseCommanderRuntimeDataComponent mRuntimeData;

        /// <summary>
        /// The constructor treats -1 as unset. SetRandomAttackSquadToAttack keeps sending squads
        /// until at least this many fighting agents are under attack commands.
        /// </summary>
        protected int mMinimumAttackerCount { get { return this.mRuntimeData.MinimumAttackerCount; } set { this.mRuntimeData.MinimumAttackerCount = value; } }

        /// <summary>
        /// Within this class only SetTeamToAlarmedState assigns this, and only ever to true.
        /// </summary>
        protected bool mAlarm
        {
            get
            {
                return this.mRuntimeData.Alarm;
            }

            private set
            {
                this.mRuntimeData.Alarm = value;
            }
        }


        /// <summary>
        /// Assigning null also clears the stored id, through the null-conditional.
        /// </summary>
        protected AreaOfInterestWrapper DefaultDefendArea
        {
            get
            {
                return this.mDefaultDefendArea; 
            }
            set
            {
                this.mDefaultDefendArea = value;
                this.mRuntimeData.DefaultDefendArea = value?.RuntimeAreaOfInterestTrigger.Id;
            }

        }

        protected AreaOfInterestWrapper DefaultAttackArea
        {
            get { return this.mDefaultAttackArea; }
            set
            {
                this.mDefaultAttackArea = value;
                this.mRuntimeData.DefaultAttackArea = value?.RuntimeAreaOfInterestTrigger.Id;
            }
        }

        private AreaOfInterestWrapper mDefaultDefendArea;

        private AreaOfInterestWrapper mDefaultAttackArea;

        /// <summary>
        /// Handles returned by RegisterTurnEventFunction under fixed names; AddTurnEvent is given
        /// these handles rather than the methods themselves.
        /// </summary>
        private readonly AnAIMapCommander.TurnEventFunction mReevaluateAttackers;
        private readonly AnAIMapCommander.TurnEventFunction mEvaluatePhaseData;

        public BaseCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator, float defaultFlankerRatio = 0.5f) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
            this.mDefaultFlankerRatio = defaultFlankerRatio;

            this.mReevaluateAttackers = this.RegisterTurnEventFunction("ReevaluateAttackers", ReevaluateAttackers);
            this.mEvaluatePhaseData = this.RegisterTurnEventFunction("EvaluatePhaseData", EvaluatePhaseData);

            this.mRuntimeData = this.GetRuntimeData<Components.BaseCommanderRuntimeDataComponent>();

            // Restores the cached wrappers from stored ids; a null or empty id leaves the field
            // null. OnFirstUpdate later reassigns both from tagged areas.
            if (!string.IsNullOrEmpty(this.mRuntimeData.DefaultDefendArea))
                this.mDefaultDefendArea = this.GetAreaOfInterest(this.mRuntimeData.DefaultDefendArea);
            if (!string.IsNullOrEmpty(this.mRuntimeData.DefaultAttackArea))
                this.mDefaultAttackArea = this.GetAreaOfInterest(this.mRuntimeData.DefaultAttackArea);

            // With this default, the top-up loop stops only once at least 3 fighting agents are
            // attacking.
            if (this.mMinimumAttackerCount == -1)
                this.mMinimumAttackerCount = 3;

            // Through this subscription the alarm can be raised with no reporting agent, so the
            // commander-dead dialog in OnSetTeamToAlarmedState is skipped.
            SubscribeTo(SetAlarmManually, "SetAlarmManually");
        }

        /// <summary>
        /// Values from -1 to 0 inclusive give the unaware state. Any other value up to 2, including
        /// values below -1, gives the alarmed state, and only values above 2 are logged. For
        /// example, AI_STATE_AWARE (1) fails the first test and takes the alarmed state.
        /// </summary>
        protected void SetAgentToState(IAIAgent aiAgent, float state)
        {
            if (state <= AI_STATE_SUSPICIOUS && state >= AI_STATE_UNAWARE)//observing and suspicious anim state
            {
                AIAgentExtensions.SetUnawareState(aiAgent);
            }
            else if (state <= AI_STATE_PACIFIED)//detected and attacking anim state
            {

                AIAgentExtensions.SetAlarmedState(aiAgent);
            }
            else
            {
                Logger.Default.Error($"{nameof(BaseCommander)}, {nameof(OnAgentAdded)}: Unknown AITeam.State {state}!");
            }
        }

        /// <summary>
        /// Brings a new agent to the team's minimum awareness, then gives orders only if its squad
        /// has no command yet. With the alarm set it gets the tag-based respawn orders; otherwise
        /// its squad guards its closest area.
        /// </summary>
        protected void OnRespawnAddedDefaultBehaviour(IAIAgent aiAgent)
        {
            this.SetAgentToState(aiAgent, AITeam.AwarenessStateMinumum);

            if (aiAgent.AISquad.CurrentCommand.CommandType == AISquadCommandType.Null)
            {
                if (this.mAlarm)
                    this.DefaultRespawnBehaviour(aiAgent);
                else
                    this.DefaultUnawareBehaviour(null, aiAgent.AISquad);
            }
        }

        /// <summary>
        /// Each squad guards the given area or, when none is given, its own closest area, so squads
        /// can spread over different areas. An empty array only logs a warning.
        /// </summary>
        protected void DefaultUnawareBehaviour(AreaOfInterestWrapper areaOfInterest = null, params AISquad[] squads)
        {
            if (squads.Length > 0)
            {
                foreach (AISquad aiSquad in squads)
                {
                    aiSquad.Guard(areaOfInterest ?? this.GetClosestAreaOfInterest(aiSquad), null, 1);
                }
            }
            else
            {
                Logger.Default.Warning($"{nameof(BaseCommander)}, {nameof(DefaultUnawareBehaviour)}: squads is empty!");
            }
        }

        /// <summary>
        /// Orders follow the squad's tags. Attacker-only squads attack the default attack area and
        /// defender-only squads defend the default defend area. Squads with both tags defend and
        /// then join the attacker top-up, and squads with neither tag defend and log an error.
        /// </summary>
        protected void DefaultRespawnBehaviour(IAIAgent aiAgent)
        {
            bool isAttacker = aiAgent.AISquad.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker);
            bool isDefender = aiAgent.AISquad.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender);

            bool isOnlyAttacker = isAttacker && !isDefender;
            bool isOnlyDefender = isDefender && !isAttacker;
            bool isDefenderAndAttacker = isAttacker && isDefender;

            if (isOnlyAttacker)
            {
                this.SetSquadsToAttackArea(this.mDefaultFlankerRatio, this.DefaultAttackArea, aiAgent.AISquad);
            }
            else if (isOnlyDefender)
            {
                this.SetSquadsToDefendArea(this.DefaultDefendArea, aiAgent.AISquad);
            }
            else if (isDefenderAndAttacker)
            {
                this.SetSquadsToDefendArea(this.DefaultDefendArea, aiAgent.AISquad);

                AreaOfInterestWrapper areaOfInterest = this.DefaultAttackArea;
                // The squad is sent to attack only while fighting agents under attack commands are
                // below the minimum; otherwise it keeps the defend command just given.
                this.SetRandomAttackSquadToAttack(new[] { aiAgent.AISquad }, areaOfInterest);
            }
            else
            {
                this.SetSquadsToDefendArea(this.DefaultDefendArea, aiAgent.AISquad);

                Logger.Default.Error($"{nameof(BaseCommander)}, {nameof(OnAgentAdded)}: Respawn squad '{aiAgent.AISquad.SquadID}' has no attacker/defender tags set!");
            }
        }

        /// <summary>
        /// Active squads tagged both Attacker and Defender defend first. UpdateAttackerSquads may
        /// then move some of them to attack while it tops up the attacker count.
        /// </summary>
        protected void DefaultAlarmSquadCommands()
        {
            AISquad[] allSquads = this.AITeam.GetSquadsWithMembers(true).Where(s => s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker)
                                                                                                     && s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender)
                                                                                                     && !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Inactive))
                                                         .ToArray();

            SetSquadsToDefendArea(this.DefaultDefendArea, allSquads);

            this.UpdateAttackerSquads();
        }

        /// <summary>
        /// ReevaluateAttackers calls this again, so once started the loop repeats every
        /// REEVALUATE_TURN_DELTA turns with nothing in this class stopping it.
        /// </summary>
        protected void StartReevaluateAttackers()
        {
            //recalculate squad depth after some time
            this.AddTurnEvent(REEVALUATE_TURN_DELTA, this.mReevaluateAttackers);
        }

        private void ReevaluateAttackers()
        {
            this.UpdateAttackerSquads();
            this.StartReevaluateAttackers();
        }
        /// <summary>
        /// First re-sends every active attacker-only squad, and every squad already under an attack
        /// command, to the currently chosen attack area, so attackers follow the first known
        /// threat. It then tops up attackers from all active Attacker-tagged squads, dual-tagged
        /// ones included.
        /// </summary>
        private void UpdateAttackerSquads()
        {
            IEnumerable<AISquad> availableSquads = this.AITeam.GetSquadsWithMembers(true).Where(s => (s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker) &&
                    !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender) &&
                    !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Inactive))
                    || s.CurrentCommand.CommandType == AISquadCommandType.Attack);

            //assign people to area
            this.SetSquadsToAttackArea(this.mDefaultFlankerRatio, null, availableSquads.ToArray());
            // This query is lazy, and SetRandomAttackSquadToAttack filters it again on each pass,
            // so commands given in earlier passes are seen.
            this.SetRandomAttackSquadToAttack(this.AITeam.GetSquadsWithMembers(true).Where(s => s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker) && !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Inactive)));
        }

        /// <summary>
        /// One target is picked for the whole call, in this order: the given area, the area closest
        /// to the first known threat snapshot, DefaultAttackArea, then the first area tagged as the
        /// default attack area. If all are null, the first squad's command area or closest area is
        /// stored in the shared variable, so later squads in the same call go there too.
        /// </summary>
        protected void SetSquadsToAttackArea(float flankerRatio, AreaOfInterestWrapper areaOfInterest = null, params AISquad[] squads)
        {

            if (areaOfInterest == null && this.AITeam.AITeamMemory.KnownThreatSnapshots.Any())
            { // determine "best" area by summing up the threat
                areaOfInterest = this.GetClosestAreaOfInterestForLastKnownPosition(this.AITeam.AITeamMemory.KnownThreatSnapshots.FirstOrDefault());
            }

            if (areaOfInterest == null)
                areaOfInterest = this.DefaultAttackArea;

            if (areaOfInterest == null)
            {
                areaOfInterest = this.AreasOfInterest.FirstOrDefault(a => a.AreaTags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.AreaOfInterest.DefaultAttackArea));
            }

            foreach (AISquad aiSquad in squads)
            {
                if (areaOfInterest == null)
                    areaOfInterest = aiSquad.CurrentCommand.AreaOfInterest ?? aiSquad.GetClosestAreaOfInterest();

                Logger.Default.Info($"{nameof(BaseCommander)}, {nameof(SetSquadsToAttackArea)}: Sent squad '{aiSquad.SquadID}' to attack area '{areaOfInterest.RuntimeAreaOfInterestTrigger.Id}'");
                aiSquad.Attack(areaOfInterest, flankerRatio);
            }
        }

        /// <summary>
        /// Unlike the attack variant, the fallback here is per squad. With no area given, each
        /// squad keeps its own current command area or takes its own closest one.
        /// </summary>
        protected void SetSquadsToDefendArea(AreaOfInterestWrapper areaOfInterest = null, params AISquad[] squads)
        {
            foreach (AISquad aiSquad in squads)
            {
                AreaOfInterestWrapper defend = areaOfInterest ?? aiSquad.CurrentCommand.AreaOfInterest ?? this.GetClosestAreaOfInterest(aiSquad);
                Logger.Default.Info($"{nameof(BaseCommander)}, {nameof(SetSquadsToDefendArea)}: Sent squad '{aiSquad.SquadID}' to defend area '{defend.RuntimeAreaOfInterestTrigger.Id}'");
                aiSquad.Defend(defend, null);
            }
        }

        /// <summary>
        /// Each pass picks one random squad from those not attacking. The loop ends when the
        /// minimum is reached or no such squad is left. Example: the minimum is 3 and one attacking
        /// squad has 2 fighting agents, so one more squad is sent; if it adds 2, the count is 4 and
        /// the loop stops.
        /// </summary>
        protected void SetRandomAttackSquadToAttack(IEnumerable<AISquad> squads, AreaOfInterestWrapper areaOfInterest = null)
        {
            while (this.AgentsWithAttackCommandCount() < this.mMinimumAttackerCount)
            {
                AISquad[] availableSquads = squads.Where(s => s.CurrentCommand.CommandType != AISquadCommandType.Attack).ToArray();

                if (!availableSquads.Any())
                    break;

                AISquad selectedSquad = this.RandomNumberGenerator.SelectRandomItem(availableSquads);

                this.SetSquadsToAttackArea(this.mDefaultFlankerRatio, areaOfInterest, selectedSquad);
            }
        }

        /// <summary>
        /// Counts fighting agents, not squads: squads under attack commands with 2 and 1 fighting
        /// agents give 3.
        /// </summary>
        private Int32 AgentsWithAttackCommandCount()
        {
            return this.AITeam.GetSquads(false).Where(squad => squad.CurrentCommand.CommandType == AISquadCommandType.Attack).SumAotCompatible(a => a.GetFightingAgents());
        }

        private void SetAlarmManually()
        {
            this.SetTeamToAlarmedState();
        }

        /// <summary>
        /// Default areas are taken from area tags here, replacing the ids restored in the
        /// constructor. If the alarm was already set, guard orders are skipped and alarm commands
        /// are issued instead.
        /// </summary>
        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();

            this.DefaultAttackArea = this.GetAreaOfInterestWithTag(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.AreaOfInterest.DefaultAttackArea);
            this.DefaultDefendArea = this.GetAreaOfInterestWithTag(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.AreaOfInterest.DefaultDefendArea);

            if (!this.mAlarm)//always create and start team, but start behaviour depending on phase
                this.DefaultUnawareBehaviour(null, this.AITeam.GetSquadsWithMembers(true).ToArray());
            else
                this.DefaultAlarmSquadCommands();
        }

        /// <summary>
        /// The per-entity sets in runtime data let respawn or reinforcement orders run at most once
        /// per entity, even if the same agent is added again. A squad tagged both Respawn and
        /// Reinforcements gets respawn handling only.
        /// </summary>
        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            base.OnAgentAdded(aiAgent);

            if (aiAgent.AISquad.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Respawn))
            {
                if (!this.mRuntimeData.RespawnBehaviourExecuted.Contains(aiAgent.Entity))
                {
                    this.mRuntimeData.RespawnBehaviourExecuted.Add(aiAgent.Entity);
                    this.RespawnBehaviour(aiAgent);
                }
            }
            else if (aiAgent.AISquad.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Reinforcements))
            {
                if (!this.mRuntimeData.ReinforcementsBehaviourExecuted.Contains(aiAgent.Entity))
                {
                    this.mRuntimeData.ReinforcementsBehaviourExecuted.Add(aiAgent.Entity);
                    this.ReInforcementsBehaviour(aiAgent);
                }
            }
        }

        /// <summary>
        /// The flag is set before the base call and the hook, so once the alarm is up, later calls
        /// do nothing.
        /// </summary>
        protected override void SetTeamToAlarmedState(IAIAgent reportingAgent = null)
        {
            if (!this.mAlarm)
            {
                this.mAlarm = true;

                base.SetTeamToAlarmedState(reportingAgent);

                this.OnSetTeamToAlarmedState(reportingAgent);

                this.SetGameworldStatusValue(GameLogicIDs.GameworldStatusValues.AlarmLevel, 1); //Alarm
            }
        }

        /// <summary>
        /// Active defender-only squads defend first. If the physical commander is alive and phases
        /// exist, the phase loop starts. If the commander is dead, the default areas switch to the
        /// fallback phase's areas when one is set, and alarm commands are issued. In every other
        /// case alarm commands are issued directly, and the attacker loop always starts.
        /// </summary>
        protected virtual void OnSetTeamToAlarmedState(IAIAgent reportingAgent = null)
        {

            // set defenders to the default defend area
            AISquad[] squadsToUpdate = this.AITeam.GetSquadsWithMembers(true).Where(s => s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender)
                                                                            && !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker)
                                                                            && !s.Tags.Contains(RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Inactive))
                                                    .ToArray();

            // Without a default defend area each defender keeps its current command area or takes
            // its closest one.
            this.SetSquadsToDefendArea(this.DefaultDefendArea, squadsToUpdate);

            //SET COMMANDS
            if (this.IsPhysicalCommanderAlive())
            {
                // EvaluatePhaseData reschedules itself, so this call starts the phase loop.
                if (this.mPhases != null && this.mPhases.Length > 0)
                {
                    this.EvaluatePhaseData();
                }
                else
                {
                    this.DefaultAlarmSquadCommands();
                }
            }
            else if (this.IsPhysicalCommanderDead())
            {
                if (reportingAgent != null)//happens if i trigger this manually, in which case i want no response anyway. usually its problematic with a a 'dead' commander :D
                {
                    this.TriggerDialogActivity(reportingAgent.Entity, "[level]/EnemyGenerics/ReactTo/CommanderDead");
                }

                //No relax behaviour flag needed as im always raising alarm at this point
                // override default area
                this.DefaultAttackArea = this.mFallbackPhase != null ? this.mFallbackPhase.AttackArea : this.DefaultAttackArea;
                this.DefaultDefendArea = this.mFallbackPhase != null ? this.mFallbackPhase.DefendArea : this.DefaultDefendArea;

                this.DefaultAlarmSquadCommands();

            }
            else
            {
                this.DefaultAlarmSquadCommands();
            }

            this.StartReevaluateAttackers();
        }

        /// <summary>
        /// Hooks for derived commanders. By default both respawned and reinforcing agents get their
        /// orders from OnRespawnAddedDefaultBehaviour.
        /// </summary>
        protected virtual void RespawnBehaviour(IAIAgent aiAgent)
        {
            this.OnRespawnAddedDefaultBehaviour(aiAgent);
        }

        protected virtual void ReInforcementsBehaviour(IAIAgent aiAgent)
        {
            this.OnRespawnAddedDefaultBehaviour(aiAgent);
        }

        /// <summary>
        /// Each agent receives its own component, built anew by CreateSmokeScreenGoalComponent, so
        /// no instance is shared.
        /// </summary>
        protected void SmokeTheFrak()
        {
            foreach (IAIAgent aiAgent in this.AITeam)
            {
                this.GameworldInstance.MetaSystemsContext.EntitySystem.AddComponent<ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent>(aiAgent.Entity, CreateSmokeScreenGoalComponent());
            }
        }

        private static ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent CreateSmokeScreenGoalComponent()
        {
            ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent aiAgentGoalComponent = new ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent();
            aiAgentGoalComponent.Tag = "THROW_SMOKE";
            ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent.AIAgentSerializableGoal goal = new ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent.AIAgentSerializableGoal();
            goal.GoalID = GameLogicIDs.AIGoals.ThrowSmokeGrenades;
            goal.Priority = 1100;
            aiAgentGoalComponent.Goals = new List<ArtificalIntelligence.QUATAZA.Components.AIAgentGoalComponent.AIAgentSerializableGoal> { goal };

            return aiAgentGoalComponent;
        }

        #region phasemanagement

        /// <summary>
        /// A phase is entered when a known threat is closest to its TriggerArea. Entering sets both
        /// default areas from it and runs OnExecute, and AllowedTransitions limits which phases may
        /// follow.
        /// </summary>
        protected class PhaseData
        {
            public AreaOfInterestWrapper TriggerArea;
            public AreaOfInterestWrapper AttackArea;
            public AreaOfInterestWrapper DefendArea;
            public Action OnExecute;
            public PhaseData[] AllowedTransitions;
        }

        /// <summary>
        /// Stored as an index into mPhases, where a negative index means no phase yet.
        /// Array.IndexOf gives -1 for a phase not in mPhases, so assigning such a phase reads back
        /// as null.
        /// </summary>
        private BaseCommander.PhaseData CurrentPhase
        {
            get
            {
                if (this.mRuntimeData.CurrentPhase < 0)//always start at the top phase
                    return null;
                else
                    return this.mPhases[this.mRuntimeData.CurrentPhase];
            }
            set
            {
                this.mRuntimeData.CurrentPhase = Array.IndexOf(this.mPhases, value);
            }
        }

        private BaseCommander.PhaseData[] mPhases;
        private BaseCommander.PhaseData mFallbackPhase;

        /// <summary>
        /// An alarm raised while mPhases is null or empty uses default alarm commands instead of
        /// the phase loop.
        /// </summary>
        protected void SetPhases(BaseCommander.PhaseData[] phases, BaseCommander.PhaseData fallbackPhase = null)
        {
            this.mPhases = phases;
            this.mFallbackPhase = fallbackPhase;

            if (!phases.Contains(fallbackPhase))
                Logger.Default.Error($"{this.GetType().Name}.{nameof(SetPhases)}(): fallback phase isn't in phases which will cause the game to not be able to restore the current phase if it is the fallback phase!");
        }

        /// <summary>
        /// If the physical commander is not alive, this switches to the fallback areas, issues
        /// alarm commands and returns without rescheduling, which ends the loop. Otherwise a change
        /// of desired phase updates the areas, runs OnExecute and reissues alarm commands, and the
        /// check repeats after REEVALUATE_TURN_DELTA turns.
        /// </summary>
        private void EvaluatePhaseData()
        {
            if (!this.IsPhysicalCommanderAlive())
            {
                this.DefaultAttackArea = this.mFallbackPhase != null ? this.mFallbackPhase.AttackArea : this.DefaultAttackArea;
                this.DefaultDefendArea = this.mFallbackPhase != null ? this.mFallbackPhase.DefendArea : this.DefaultDefendArea;

                DefaultAlarmSquadCommands();
                return;
            }
            else
            {
                PhaseData desiredPhase = GetDesiredPhase();

                // A null result, meaning no threat is near any candidate trigger area, keeps the
                // current phase.
                if (desiredPhase != null && desiredPhase != this.CurrentPhase)
                {
                    this.CurrentPhase = desiredPhase;

                    this.DefaultAttackArea = this.CurrentPhase.AttackArea;
                    this.DefaultDefendArea = this.CurrentPhase.DefendArea;

                    if (this.CurrentPhase.OnExecute != null)
                        this.CurrentPhase.OnExecute();

                    this.DefaultAlarmSquadCommands();
                }
            }

            // check again GetDesiredPhase
            this.AddTurnEvent(REEVALUATE_TURN_DELTA, this.mEvaluatePhaseData);
        }

        /// <summary>
        /// Once a phase is current, only its AllowedTransitions are candidates, and a null or
        /// unmatched list yields null. With no current phase, all phases are candidates and
        /// mPhases[0] is used when no threat matches.
        /// </summary>
        protected virtual PhaseData GetDesiredPhase()
        {
            if (this.CurrentPhase != null)//only allow top phases to be used
            {
                return this.GetHighestPhaseFromKnownThreats(this.CurrentPhase.AllowedTransitions);
            }

            PhaseData returnVal = this.GetHighestPhaseFromKnownThreats(this.mPhases);
            if (returnVal != null)
                return returnVal;

            return this.mPhases[0];
        }

        /// <summary>
        /// For each known threat, takes the id of its closest area and scans phases from the
        /// highest index down. The first match is that threat's highest phase, and the maximum over
        /// all threats wins. Example: threats near the trigger areas of phases 0 and 2 give
        /// phases[2]; no match gives null.
        /// </summary>
        private PhaseData GetHighestPhaseFromKnownThreats(PhaseData[] phases)
        {
            if (phases == null)
                return null;

            int phaseIndex = -1;

            foreach (IAgentSnapshot agentSnapshot in this.AITeam.AITeamMemory.KnownThreatSnapshots)
            {
                string areaName = this.GetClosestAreaOfInterest(agentSnapshot.Entity).RuntimeAreaOfInterestTrigger.Id;
                for (int i = phases.Length - 1; i >= 0; i--)
                {
                    PhaseData phase = phases[i];

                    if (areaName == phase.TriggerArea.RuntimeAreaOfInterestTrigger.Id)
                    {
                        phaseIndex = Math.Max(phaseIndex, i);
                        break;
                    }
                }
            }

            if (phaseIndex != -1)
                return phases[phaseIndex];
            else
                return null;
        }
        #endregion
    }
}
