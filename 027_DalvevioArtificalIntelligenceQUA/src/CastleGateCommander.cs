/*
 * Runs the castle-gate defence in two phases that move the fight from the bottom area to the top.
 * Message subscriptions set flags in a runtime-data component, and OnUpdate acts on those flags
 * only once the physical commander is alive. After the alarm has lasted two updates, the commander
 * announces a bliss event. A self-rescheduling turn event then fires up to six random bliss
 * events, never repeating any of the last three, until that count is reached or an EndBlissEvent
 * message clears the flag. On load, squads are retagged from defender to attacker unless an
 * all-attack is still pending.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public sealed class CastleGateCommander : BlackMercBaseCommander
    {
        #region Constants

        #endregion Constants

        #region Instance Variables

        /// <summary>
        /// Compared for equality with CurrentRoundInAlarm, which OnUpdate increments once per
        /// update while the alarm is on.
        /// </summary>
        private const int ROUNDS_UNTIL_BLISS_EVENT = 2;
        /// <summary>
        /// Used both as the number of bliss variants (0 to 5) and as the cap on how many bliss
        /// events run.
        /// </summary>
        private const int BLISS_EVENT_COUNT = 6;

        private const string DIALOG_PHASE_ONE = "04-01_CastleGate/Commander/DefendBottom";
        private const string DIALOG_PHASE_TWO = "04-01_CastleGate/Commander/DefendTop";
        private const string DIALOG_REINFORCEMENTS_RESPOND = "EnemyGenerics/CallingIn/NoReinforcementsAvailable";
        private const string DIALOG_BLISS_EVENT = "04-01_CastleGate/Commander/BlissEvent";
        private const string DIALOG_BLISS_EVENT_CONTINUOUS = "04-01_CastleGate/Commander/BlissEventcontinuous";
        private const string DIALOG_BLISS_EVENT_END = "04-01_CastleGate/Commander/BlissEventEnd";

        private readonly Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning.AreaOfInterestWrapper mAreaOfIntrest_Top;
        private readonly Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning.AreaOfInterestWrapper mAreaOfIntrest_Bottom;

        /// <summary>
        /// Handle returned by registering StartBlissEvent; AddTurnEvent takes it to schedule that
        /// method one turn ahead.
        /// </summary>
        private readonly TurnEventFunction mStartBlissEvent;

        /// <summary>
        /// Holds the flags and counters this commander changes at runtime: all-attack,
        /// super-soldier spawn, rounds in alarm, bliss state, bliss count and the last three bliss
        /// picks.
        /// </summary>
        private readonly CastleGateCommanderRuntimeDataComponent mRuntimeData;
        #endregion Instance Variables

        #region Constructors

        public CastleGateCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            this.mRuntimeData = GetRuntimeData<CastleGateCommanderRuntimeDataComponent>();

            this.mStartBlissEvent = this.RegisterTurnEventFunction("StartBlissEvent", this.StartBlissEvent);
            // Neither phase callback in this class changes this value.
            this.mMinimumAttackerCount = 4;

            this.mAreaOfIntrest_Top = this.GetAreaOfInterest("AoI_Top");
            this.mAreaOfIntrest_Bottom = this.GetAreaOfInterest("AoI_Bottom");

            var phaseOne = new PhaseData
                           {
                               OnExecute = this.ExecutePhaseOne,
                               TriggerArea = this.mAreaOfIntrest_Bottom,
                               AttackArea = this.mAreaOfIntrest_Bottom,
                               DefendArea = this.mAreaOfIntrest_Bottom
                           };

            var phaseTwo = new PhaseData
                           {
                               OnExecute = this.ExecutePhaseTwo,
                               TriggerArea = this.mAreaOfIntrest_Top,
                               AttackArea = this.mAreaOfIntrest_Top,
                               DefendArea = this.mAreaOfIntrest_Top
                           };

            // Only the move from bottom to top is allowed; phaseTwo has no transitions set here.
            phaseOne.AllowedTransitions = new[] { phaseTwo };

            // The top phase, phaseTwo, is passed as the second argument.
            this.SetPhases(new[] { phaseOne, phaseTwo }, phaseTwo);
            // The handlers either run a method directly or only set a flag, leaving the real work
            // to OnUpdate, which first checks that the commander is alive.
            this.SubscribeTo("CalledReinforcements", this.OnCalledReinforcements);
            this.SubscribeTo("EndBlissEvent", this.EndBlissEvent);
            this.SubscribeTo("EverySquadAttack", () =>
                                                 {
                                                     this.mRuntimeData.IsAllAttack = true;
                                                 });
            this.SubscribeTo("SuperSoldierSpawn", () =>
                                                  {
                                                      this.mRuntimeData.IsSuperSoldierSpawn = true;
                                                  });
        }

        #endregion Constructors

        #region Instance Methods

        public override void InitLoadedOrNewGame()
        {
            // When IsAllAttack is already set, tags are left alone here and EverySquadAttack
            // changes them on the next update; otherwise every squad with members becomes an
            // attacker now.
            base.InitLoadedOrNewGame();
            // 初始化的時候 區分兩種Runtime
            // Runtime 1: 狀況開始想要 EverySquadAttack 但是又想要換方法的時候還是想要 EverySquadAttack (用 IsAllattack)
            // Runtime 2: 一旦還沒 Event 有收到 EverySquadAttack 則 Defend => Attacker
            if (!this.mRuntimeData.IsAllAttack)
            {
                foreach (var squad in AITeam.GetSquadsWithMembers())
                {
                    if (squad.Tags.Contains(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender))
                    {
                        squad.Tags.Remove(SquadTags.Defender);
                    }
                    if (!squad.Tags.Contains(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker))
                    {
                        squad.Tags.Add(SquadTags.Attacker);
                    }
                }
            }
        }

        protected override void OnUpdate(int currentRound)
        {
            base.OnUpdate(currentRound);
            // The flag is cleared only when the commander is alive, so while the commander is dead
            // the request stays pending and is retried on every later update.
            if (this.mRuntimeData.IsSuperSoldierSpawn)
            {
                if (this.IsPhysicalCommanderAlive())
                {
                    this.mRuntimeData.IsSuperSoldierSpawn = false;
                    this.TriggerGoalomatActivity("Event:SuperSoldierSpawn");
                }
            }
            // Same pattern: the flag is cleared before EverySquadAttack runs, and it keeps waiting
            // while the commander is dead.
            if (this.mRuntimeData.IsAllAttack)
            {
                if (this.IsPhysicalCommanderAlive())
                {
                    this.mRuntimeData.IsAllAttack = false;
                    this.EverySquadAttack();
                }
            }
            if (this.mAlarm)
            {
                this.mRuntimeData.CurrentRoundInAlarm++;
                // Because of the equality test, the announcement can only happen on the update
                // where the counter reaches 2; if the commander is not alive then, later updates
                // move the counter to 3, 4 and on, and the event never starts.
                if ((this.mRuntimeData.CurrentRoundInAlarm == ROUNDS_UNTIL_BLISS_EVENT) && this.IsPhysicalCommanderAlive())
                {
                    this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_BLISS_EVENT);
                    // StartBlissEvent runs one turn later and reschedules itself. IsBlissEvent is
                    // set right after, so it is already true when that first call checks it.
                    this.AddTurnEvent(1, this.mStartBlissEvent);
                    this.mRuntimeData.IsBlissEvent = true;
                }
            }
        }

        private void ExecutePhaseOne()
        {
            if (this.IsPhysicalCommanderAlive())
            {
                this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_PHASE_ONE);
            }
        }

        private void ExecutePhaseTwo()
        {
            if (this.IsPhysicalCommanderAlive())
            {
                this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_PHASE_TWO);
                // The default attack area changes only if the commander is alive; otherwise it
                // keeps its earlier value.
                this.DefaultAttackArea = this.mAreaOfIntrest_Top;
            }
        }

        private void StartBlissEvent()
        {
            // Checked first, so the call already scheduled after the sixth event ends the chain
            // instead of drawing a seventh. With count 5, the sixth event raises the count to 6,
            // and the next turn's call takes this branch.
            if (this.mRuntimeData.BlissEventCount == BLISS_EVENT_COUNT)
            {
                this.EndBlissEvent();
            }
            else if (this.mRuntimeData.IsBlissEvent && this.IsPhysicalCommanderAlive())
            {
                // Rescheduled before drawing. When IsBlissEvent is false or the commander is dead,
                // nothing is scheduled and the chain stops.
                this.AddTurnEvent(1, this.mStartBlissEvent);
                int blissEvent = -1;
                do
                {
                    // The unsigned value cast to int may be negative, so the remainder ranges from
                    // -5 to 5, and Math.Abs maps it to 0 to 5. Of the six values at most three are
                    // excluded, so the loop ends once one of the remaining ones is drawn.
                    blissEvent = Math.Abs((int)this.RandomNumberGenerator.GetRandomUnsignedInt() % BLISS_EVENT_COUNT);
                } while ((blissEvent == this.mRuntimeData.LastBlissEvent1) ||
                         (blissEvent == this.mRuntimeData.LastBlissEvent2) ||
                         (blissEvent == this.mRuntimeData.LastBlissEvent3));

                // Shifts the history so the three most recent picks are kept. For example, history
                // 1, 3, 5 with a draw of 4 becomes 4, 1, 3, and 5 may be drawn again next time.
                this.mRuntimeData.LastBlissEvent3 = this.mRuntimeData.LastBlissEvent2;
                this.mRuntimeData.LastBlissEvent2 = this.mRuntimeData.LastBlissEvent1;
                this.mRuntimeData.LastBlissEvent1 = blissEvent;

                this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_BLISS_EVENT_CONTINUOUS);
                // The goal name is built from the drawn number, giving Event:BlissEvent0 through
                // Event:BlissEvent5.
                this.TriggerGoalomatActivity("Event:BlissEvent" + blissEvent);
                this.mRuntimeData.BlissEventCount++;
            }
        }

        private void EndBlissEvent()
        {
            // Cleared whatever the commander's state, so a pending StartBlissEvent finds it false
            // and stops rescheduling.
            this.mRuntimeData.IsBlissEvent = false;
            if (this.IsPhysicalCommanderAlive())
            {
                this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_BLISS_EVENT_END);
            }
        }

        private void OnCalledReinforcements()
        {
            // ToArray takes a snapshot of the squads that are not tagged Commander before any
            // dialog is triggered.
            foreach (var squad in AITeam.GetSquadsWithMembers().Where(s => !s.Tags.Contains(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Commander)).ToArray())
            {
                foreach (var agent in squad)
                {
                    this.TriggerDialogActivity(agent.Entity, DIALOG_REINFORCEMENTS_RESPOND);
                    // Returns after the first agent, so only one member of the first matching
                    // squad speaks the line; if there is no such squad, nothing is said.
                    return;
                }
            }
        }

        /// <summary>
        /// Turns every squad with members into an attacker only, and sends each one to attack the
        /// top area using the inherited default flanker ratio.
        /// </summary>
        private void EverySquadAttack()
        {
            foreach (var squad in AITeam.GetSquadsWithMembers())
            {
                if (squad.Tags.Contains(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Defender))
                {
                    squad.Tags.Remove(SquadTags.Defender);
                }
                if (!squad.Tags.Contains(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags.SquadTags.Attacker))
                {
                    squad.Tags.Add(SquadTags.Attacker);
                }
                squad.Attack(this.mAreaOfIntrest_Top, this.mDefaultFlankerRatio);
            }
        }

        #endregion Instance Methods

    }
}
