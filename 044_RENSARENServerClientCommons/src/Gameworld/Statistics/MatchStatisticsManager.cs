/*
 * Collects per-player match statistics by listening to gameworld presentation events, and exposes
 * them through getters and award checks. Each skill activation sets the current attacker, then
 * records aether shell uses, damage to cores and damage to agents. Triggered feedback credits core
 * damage to that same last attacker. Despawns credit kills to the opponent, and agent turn ends
 * advance the turn counter that SetTurnTime keys on. SpawnCore stamps the start time, and
 * VisualizeMissionEnd stamps the end time, core health, winner and loser, so the duration and core
 * health getters only have results after the mission end event.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Time;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;

namespace RENSAREN.ServerClientCommons.Gameworld.Statistics
{
    public class MatchStatisticsManager : IGameworldPresentationSystem, IMatchStatisticsManager, IMatchStatisticsSetter, IMatchStatisticsProvider
    {
        /// <summary>
        /// Resolves agent ids to player ids, agent health, core status and opponents; every player
        /// attribution below goes through it.
        /// </summary>
        private readonly IMatchStatisticInformationLookup mMatchStatisticInformationLookup;
        private readonly IDictionary<ulong, int> mCoreHealthLeft;
        /// <summary>
        /// Shell internal names per player, in order of use; repeats are kept, so the list length
        /// is the number of uses.
        /// </summary>
        private readonly IDictionary<ulong, List<string>>  mShellsUsed;
        private readonly IDictionary<ulong, int>  mChampionsKilled;
        private readonly IDictionary<ulong, int>  mDamageToShip;
        private readonly IDictionary<ulong, int>  mDamageToChampions;
        /// <summary>
        /// Per player, maps a turn number to the last time reported for that turn by SetTurnTime.
        /// </summary>
        private readonly IDictionary<ulong, IDictionary<int, int>> mTurnTimeUsed;
        private readonly IDictionary<ulong, string> mShipName;
        /// <summary>
        /// Held as passed in, not copied, so later changes by the caller show up in GetPlayerName.
        /// </summary>
        private readonly Dictionary<ulong, string> mPlayerNames;
        private readonly IEffectFeedbackParser mEffectFeedbackParser;
        /// <summary>
        /// Overwritten by each SpawnCore call, so the last core spawned sets the start.
        /// </summary>
        private DateTime mMissionStartTime;
        private DateTime mMissionEndTime;
        /// <summary>
        /// Starts at 1 and rises by one per EndAgentTurn; it also keys the SetTurnTime entries.
        /// </summary>
        private int mTurns;
        private ulong mWinnerPlayerId;
        private ulong mLoserPlayerId;
        /// <summary>
        /// Player owning the agent of the latest skill activation; trigger damage and despawns are
        /// judged against it until the next activation.
        /// </summary>
        private ulong mLastAttackerId;

        public MatchStatisticsManager(IMatchStatisticInformationLookup matchStatisticInformationLookup, Dictionary<ulong, string> playerNames, IEffectFeedbackParser effectFeedbackParser)
        {
            mEffectFeedbackParser = effectFeedbackParser;
            mPlayerNames = playerNames;
            mMatchStatisticInformationLookup = matchStatisticInformationLookup;
            mTurns = 1;
            mCoreHealthLeft = new Dictionary<ulong, int>(new AotCompatibleComparer<ulong>());
            mShellsUsed = new Dictionary<ulong, List<string>>(new AotCompatibleComparer<ulong>());
            mChampionsKilled = new Dictionary<ulong, int>(new AotCompatibleComparer<ulong>());
            mDamageToShip = new Dictionary<ulong, int>(new AotCompatibleComparer<ulong>());
            mDamageToChampions = new Dictionary<ulong, int>(new AotCompatibleComparer<ulong>());
            mTurnTimeUsed = new Dictionary<ulong, IDictionary<int, int>>(new AotCompatibleComparer<ulong>());
            mShipName = new Dictionary<ulong, string>(new AotCompatibleComparer<ulong>());
        }

        /// <summary>
        /// These presentation callbacks feed no statistic and do nothing here.
        /// </summary>
        public void StartGameworld(SlotAssignmentInfo slotAssignmentInfo) { }
        public void SpawnTile(RENSAREN.Core.Compatibility.Math.IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect) { }
        public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent initiateSpawnEvent) { }
        public void SpawnCharacter(CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent) { }

        public void SpawnCore(CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
        {
            var name = coreSpawnVisualizationEvent.CoreData.DisplayName;
            var playerId = coreSpawnVisualizationEvent.PlayerId;

            mShipName[playerId] = name;
            mMissionStartTime = ATimeProvider.Current.UtcNow;
        }

        public void VisualizeMovement(AgentMovementVisualizationEvent agentMovementVisualizationEvent) { }

        public void StartAgentTurn(AgentSelectionVisualizationEvent agentVisualizationEvent) { }

        public void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback)
        {
            // Counts ends of agent turns, not player rounds: if two players each take one agent
            // turn, the counter goes from 1 to 3.
            mTurns++;
        }

        public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent activateSkillVisualizationEvent)
        {
            // Set first because both damage checks, and later trigger feedback and despawns,
            // attribute to this player.
            mLastAttackerId = mMatchStatisticInformationLookup.GetPlayerIdForAgentId(activateSkillVisualizationEvent.AttackerId);
            if (activateSkillVisualizationEvent.PresentationData.IsAetherShell())
            {
                var name = activateSkillVisualizationEvent.PresentationData.InternalName;
                
                if(!mShellsUsed.ContainsKey(mLastAttackerId))
                    mShellsUsed.Add(mLastAttackerId, new List<string>());

                mShellsUsed[mLastAttackerId].Add(name);
            }

            // Both checks run on every activation, even with no damage; a zero sum still creates
            // the player's champion-damage entry.
            CheckDamageToShip(activateSkillVisualizationEvent, mLastAttackerId);
            CheckDamageToChampions(activateSkillVisualizationEvent, mLastAttackerId);
        }

        private void CheckDamageToChampions(ActivateSkillVisualizationEvent activateSkillVisualizationEvent, ulong attackerId)
        {
            if (!mDamageToChampions.ContainsKey(attackerId))
                mDamageToChampions.Add(attackerId, 0);

            // Sums the damage values of every agent the parser reports as damaged; hits of 4 and 6
            // add 10 for the attacker.
            var damageToChampions = mEffectFeedbackParser
                .GetDamagedAgents(activateSkillVisualizationEvent.EffectFeedback)
                .SumAotCompatible(d => d.Value);

            mDamageToChampions[attackerId] += damageToChampions;
        }

        private void CheckDamageToShip(ActivateSkillVisualizationEvent activateSkillVisualizationEvent, ulong attackerId)
        {
            // Core damage from the skill's own feedback goes through the same per-core loop as
            // trigger damage.
            CheckDamageToShip(mEffectFeedbackParser.GetDamagedCores(activateSkillVisualizationEvent.EffectFeedback)); 
        }

        public void VisualizeMissionEnd(EndMissionVisualizationEvent endMissionVisualizationEvent)
        {
            // Both cores' health is read from the lookup at the moment of this event and stored
            // under the owning player.
            var losingAgent = endMissionVisualizationEvent.MissionOutcome.LosingCoreEntity;
            var winningAgent = endMissionVisualizationEvent.MissionOutcome.WinningCoreEntity;
            var losingPlayerId = losingAgent.PlayerID;
            var winningPlayerId = winningAgent.PlayerID;


            if(!mCoreHealthLeft.ContainsKey(losingPlayerId))
                mCoreHealthLeft.Add(losingPlayerId, 0);

            mCoreHealthLeft[losingPlayerId] = mMatchStatisticInformationLookup.GetAgentHealth(losingAgent.Id);

            if (!mCoreHealthLeft.ContainsKey(winningPlayerId))
                mCoreHealthLeft.Add(winningPlayerId, 0);

            mCoreHealthLeft[winningPlayerId] = mMatchStatisticInformationLookup.GetAgentHealth(winningAgent.Id);

            SetWinnerPlayerId(winningPlayerId);
            SetLoserPlayerId(losingPlayerId);
            mMissionEndTime = ATimeProvider.Current.UtcNow;
        }
        
        public void SetLoserPlayerId(ulong loserPlayerId)
        {
            mLoserPlayerId = loserPlayerId;
        }

        public void SetWinnerPlayerId(ulong winnerPlayerId)
        {
            mWinnerPlayerId = winnerPlayerId;
        }
        
        /// <summary>
        /// Triggered effects in a timeslice carry no attacker here, so their core damage is
        /// credited to the player of the most recent skill activation.
        /// </summary>
        public void VisualizeTriggerFeedback(Timeslice timeslice)
        {
            CheckDamageToShip(mEffectFeedbackParser.GetDamagedCores(timeslice));
        }

        private void CheckDamageToShip(IEnumerable<KeyValuePair<int, DamageStatistics>> damagedCores)
        {
            foreach (var core in damagedCores)
            {
                var playerIdForAgentId = mMatchStatisticInformationLookup.GetPlayerIdForAgentId(core.Key);

                // A core owned by the credited player is skipped, so damage to one's own ship
                // never counts. Example: if player 7 hits a core owned by 9 for DirectDamage 12,
                // player 7 gains 12; a core owned by 7 adds nothing.
                if (mLastAttackerId == playerIdForAgentId) 
                    continue;

                if (!mDamageToShip.ContainsKey(mLastAttackerId))
                    mDamageToShip.Add(mLastAttackerId, 0);

                // Only DirectDamage counts toward ship damage; the other DamageStatistics fields
                // are not read.
                var damageToCore = core.Value.DirectDamage;

                mDamageToShip[mLastAttackerId] += damageToCore;
            }
        }

        public void DespawnAgent(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent)
        {
            // A core despawning is not counted as a kill.
            if(mMatchStatisticInformationLookup.GetAgentIsCoreForAgentId(agentDespawnVisualizationEvent.AgentID)) 
                return;

            var playerIdOfAgent = agentDespawnVisualizationEvent.PlayerID;

            // No kill is credited when the despawned agent belongs to the player who last
            // activated a skill.
            if (mLastAttackerId == playerIdOfAgent)
                return;
            
            // The kill goes to the opponent of the agent's owner, not to the last attacker.
            var opponentPlayerId = mMatchStatisticInformationLookup.GetOpponentPlayerIdForPlayerId(playerIdOfAgent);

            if(!mChampionsKilled.ContainsKey(opponentPlayerId))
                mChampionsKilled.Add(opponentPlayerId, 0);

            mChampionsKilled[opponentPlayerId] += 1;
        }

        public void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent) { }

        public TimeSpan GetDuration()
        {
            // Until VisualizeMissionEnd runs, the end time is still default(DateTime), so the span
            // only means something after that event.
            var span = mMissionEndTime.Subtract(mMissionStartTime);
            return span;
        }

        public int GetTurnCount()
        {
            return mTurns;
        }
        
        public int GetCoreHealthLeft(ulong playerId)
        {
            // The entry is missing only until VisualizeMissionEnd fills both players' entries.
            if (!mCoreHealthLeft.ContainsKey(playerId))
                throw new InvalidOperationException(string.Format("Mission has not ended properly: dictionary does not contain playerId {0}", playerId));

            return mCoreHealthLeft[playerId];
        }

        public int GetShellCountUsed(ulong playerId)
        {
            return mShellsUsed.ContainsKey(playerId) ? mShellsUsed[playerId].Count : 0;
        }

        public int GetChampionsKilled(ulong playerId)
        {
            return mChampionsKilled.ContainsKey(playerId) ? mChampionsKilled[playerId] : 0;
        }

        public int GetDamageToShip(ulong playerId)
        {
            return mDamageToShip.ContainsKey(playerId) ? mDamageToShip[playerId] : 0;
        }

        public int GetDamageToChampions(ulong playerId)
        {
            return mDamageToChampions.ContainsKey(playerId) ? mDamageToChampions[playerId] : 0;
        }

        public void SetTurnTime(ulong playerId, int turnTime)
        {
            if (!mTurnTimeUsed.ContainsKey(playerId))
                mTurnTimeUsed.Add(playerId, new Dictionary<int, int>(new AotCompatibleComparer<int>()));

            // Repeated reports within one turn replace rather than add: reporting 3000 and then
            // 5000 for turn 2 keeps 5000.
            if (!mTurnTimeUsed[playerId].ContainsKey(mTurns))
                mTurnTimeUsed[playerId].Add(mTurns, 0);

            mTurnTimeUsed[playerId][mTurns] = turnTime;
        }

        public int GetTurnTime(ulong playerId)
        {
            // A player with no reported turn times totals 0.
            if (mTurnTimeUsed.Keys.All(k => k != playerId))
                return 0;

            return mTurnTimeUsed[playerId].SumAotCompatible(t => t.Value);
        }

        public List<string> GetShellNamesUsed(ulong playerId)
        {
            // Returns the stored list itself, so a caller's changes alter the recorded shells; an
            // unknown player gets a fresh empty list.
            return mShellsUsed.ContainsKey(playerId) ? mShellsUsed[playerId] : new List<string>();
        }

        public ulong GetWinnerPlayerId()
        {
            return mWinnerPlayerId;
        }

        public ulong GetLoserPlayerId()
        {
            return mLoserPlayerId;
        }

        public string GetShipName(ulong playerId)
        {
            return mShipName.ContainsKey(playerId) ? mShipName[playerId] : string.Empty;
        }

        public string GetPlayerName(ulong playerId)
        {
            return mPlayerNames.ContainsKey(playerId) ? mPlayerNames[playerId] : string.Empty;
        }
        
        public bool IsShipwrecker(ulong playerId)
        {
            // Ties count, so a player with no damage of either kind qualifies.
            return GetDamageToShip(playerId) >= GetDamageToChampions(playerId);
        }

        public bool IsQuickThinker(ulong playerId)
        {
            // A player with no reported turn times counts as quick.
            if (!mTurnTimeUsed.ContainsKey(playerId))
                return true;

            var turnTimes = mTurnTimeUsed[playerId];

            // Compares the integer mean of the per-turn times against 15000; the inner dictionary
            // always has an entry once its key exists, so the count is never zero. Example: 10000
            // and 21000 give 31000 / 2 = 15500, so the result is false.
            return(turnTimes.Values.SumAotCompatible(v => v) / turnTimes.Count) <= 15000;
        }

        public bool IsHelpingHand(ulong playerId)
        {
            // True from two shell uses up, and the same shell used twice counts as two uses.
            return GetShellCountUsed(playerId) > 1;
        }
    }
}
