/*
 * Keeps a battle tracker in step with the visualization events the game world reports, passing
 * spawns, turns, movement, skill activity, despawns and mission end to it. The tracker is only
 * created in StartGameworld from the slot assignment, so core spawns arriving earlier are buffered
 * and replayed there. The handlers that forward to the tracker need StartGameworld to have run
 * first. Movement for an agent the tracker does not know yet is held until the next character
 * spawn. Timeslice feedback from movement and skill activation is applied through visitors that
 * write into the tracker, first per target and then for the whole game world.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Statistics;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Beware: This class should absolutely not contain convenience methods. All state changes have to go through existing methods or unit tests
    /// become harder, specifically the replay capability this class provides cannot be guarantied anymore.
    /// </summary>
    public class BattleStateBookKeeper : IGameworldPresentationSystem
    {
        /// <summary>
        /// Only the parser is built here; the battle tracker and interpreter stay null until
        /// StartGameworld receives the slot assignment.
        /// </summary>
        public BattleStateBookKeeper(Scene scene, IEntitySystem entitySystem, MatchType matchType)
        {
            mScene = scene;
            mMatchType = matchType;
            mParser = new EffectFeedbackParser(entitySystem);
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method and the evaluation of their
        /// arguments are dropped from builds that do not define VERBOSE.
        /// </summary>
        [Conditional("VERBOSE")]
        static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning(string.Format("BSBK.cs:{0}", message), parameters);
        }

        public void StartGameworld(SlotAssignmentInfo slotAssignmentInfo)
        {
            // Duplicate IDs are removed first, so a slot list such as [7, 7, 9] yields [7, 9];
            // only the first two distinct IDs are used below.
            var allPlayerIDs = slotAssignmentInfo.PlayerIDs.Distinct(new AotCompatibleComparer<ulong>()).ToArray();
            if (allPlayerIDs.Count() > 2)
                Logger.Warning("More than 2 players found in mission. BattleState will use first 2");

            PlayerTracker ownPlayer, enemyPlayer, activePlayer;
            // The side holding the first distinct ID starts as the active player: if 7 is the own
            // player, own is 7, enemy is 9 and own starts active; otherwise the enemy side starts
            // active.
            if (mScene.IsOwnPlayer(allPlayerIDs[0]))
            {
                ownPlayer = new PlayerTracker(allPlayerIDs[0], true);
                enemyPlayer = new PlayerTracker(allPlayerIDs[1], false);
                activePlayer = ownPlayer;
            }
            else
            {
                enemyPlayer = new PlayerTracker(allPlayerIDs[0], false);
                ownPlayer = new PlayerTracker(allPlayerIDs[1], true);
                activePlayer = enemyPlayer;
            }

            mBattle = new BattleTracker(ownPlayer, enemyPlayer, activePlayer, mScene.GetTurnTimer(), mMatchType);
            mBattleStateInterpreter = new BattleStateInterpreter();

            // Replays core spawns that arrived before the tracker existed, in arrival order.
            mCoreEvents.Apply(mBattle.SpawnCore);
        }

        public void SpawnTile(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect) {}

        public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent @event)
        {
            mBattle.InitiateSpawnAgent(@event);
        }

        public void SpawnCharacter(CharacterSpawnVisualizationEvent @event)
        {
            mBattle.SpawnCharacter(@event);

            // Replays every deferred movement, not only those of the agent just spawned, then
            // clears the buffer so none is applied twice.
            if (mMoveAfterButBeforeSpawnEvents.Any())
            {
                mMoveAfterButBeforeSpawnEvents.Apply(e => VisualizeTriggerFeedback(e.ConsumedTriggerFeedback));
                mMoveAfterButBeforeSpawnEvents.Clear();
            }
        }

        public void SpawnCore(CoreSpawnVisualizationEvent @event)
        {
            // Buffered until the tracker exists. The tracker sees buffered cores in StartGameworld,
            // and cores reported after that point go to it directly.
            if (mBattle != null)
            {
                mBattle.SpawnCore(@event);
                return;
            }
            mCoreEvents.Add(@event);
        }

        public void VisualizeMovement(AgentMovementVisualizationEvent @event)
        {
            // Movement for an agent the tracker has not spawned yet is deferred; its trigger
            // feedback is applied on the next SpawnCharacter.
            if (!mBattle.ContainsAgent(@event.AgentId))
            {
                mMoveAfterButBeforeSpawnEvents.Add(@event);
            }
            else
            {
                VisualizeTriggerFeedback(@event.ConsumedTriggerFeedback);
            }
        }

        public void StartAgentTurn(AgentSelectionVisualizationEvent @event)
        {
            mBattle.StartAgentTurn(@event);
        }

        public void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback)
        {
            mBattle.EndAgentTurn();
        }

        public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent @event)
        {
            // Trigger feedback from each timeslice of the skill's effect reaches the tracker
            // before the tracker handles the activation itself.
            @event.EffectFeedback.TimeKeysToTimeSlices.Apply(t => VisualizeTriggerFeedback(t.Value));

            mBattle.VisualizeActivityFeedback(@event);
        }

        public void VisualizeMissionEnd(EndMissionVisualizationEvent @event)
        {
            mBattle.EndMission(@event);
        }

        public void VisualizeTriggerFeedback(Timeslice timeslice)
        {
            // Nothing to do when the timeslice is null, or when it has neither per-target entries
            // nor game-world feedback.
            if (timeslice == null || (!timeslice.Any() && (timeslice.Gameworld == null || !timeslice.Gameworld.Any())))
                return;
            
            var strings = new List<string>();
            foreach (var pair in timeslice)
            {
                // Targets without a visual entity are skipped, so their feedback never reaches the
                // tracker.
                if (!mScene.VisualEntityManager.Exists(pair.Key))
                    continue;

                var target = mScene.VisualEntityManager[pair.Key];
                // The activity text is split on '/' and only its last segment is reported.
                strings.Add(string.Format("Target {0} with {1} HP does {2}. Has {3} Timesteps.", target.Name, target.Health,
                    target.VisualizationData.VisualActivity.Split('/').LastAotCompatible(), pair.Value.Count()));

                // One visitor per target carries that target's owning player and ID; each feedback
                // item updates the tracker through it.
                var visitor = new BattleStateVisitor(mBattle, target.PlayerID, pair.Key);
                foreach (var feedback in pair.Value)
                {
                    feedback.AcceptBattleStateVisistor(visitor);
                    strings.Add(string.Format("VisitorMessage:{0}. VisualizationHint:{1}", visitor.Message,
                        feedback.VisualizationHint));
                }
            }

            // Per-target feedback has already been applied when this returns.
            if (timeslice.Gameworld == null)
                return;

            // Game-world feedback goes through a visitor built without a player or target.
            var visitor2 = new BattleStateVisitor(mBattle);
            foreach (var feedback in timeslice.Gameworld)
            {
                feedback.AcceptBattleStateVisistor(visitor2);
                strings.Add(string.Format("GW: VisitorMessage:{0}", visitor2.Message));
            }

            var empty = string.Format("Empty Timeslice. {0} feedbacks in GW-TS", timeslice.Gameworld.Count());
            if (strings.Any())
                empty = strings.Aggregate((a, b) => a + ", " + b);
        }

        public void DespawnAgent(AgentDespawnVisualizationEvent @event)
        {
            // Despawns after mission end are ignored, so the tracker keeps the state it had when
            // the mission ended.
            if (mBattle.MissionEnded) return;
            mBattle.DespawnAgent(@event);
            if (mBattle.IsActiveChampion(@event.AgentID))
            {
            }
        }

        public void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent) {}
        
        /// <summary>
        /// Core spawns received while mBattle is still null; added to only before StartGameworld.
        /// </summary>
        private readonly List<CoreSpawnVisualizationEvent> mCoreEvents = new List<CoreSpawnVisualizationEvent>();
        /// <summary>
        /// Movements of agents unknown to the tracker, held until the next SpawnCharacter.
        /// </summary>
        private readonly List<AgentMovementVisualizationEvent> mMoveAfterButBeforeSpawnEvents = new List<AgentMovementVisualizationEvent>();

        private BattleStateInterpreter mBattleStateInterpreter;
        private readonly Scene          mScene;
        private readonly MatchType      mMatchType;
        private readonly EffectFeedbackParser mParser;
        /// <summary>
        /// Null until StartGameworld runs.
        /// </summary>
        private BattleTracker           mBattle;
    }
}
