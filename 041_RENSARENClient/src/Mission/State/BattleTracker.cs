using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// The battle as the visualization has shown it so far: which player owns which core and
    /// champion, their health and aether, whose turn it is and whether the mission has ended.
    /// Changes the crowd should hear about go out on the battle state messaging system.
    /// </summary>
    public class BattleTracker
    {
        private readonly PlayerTracker mOwnPlayer;
        private readonly PlayerTracker mEnemyPlayer;
        private PlayerTracker mActivePlayer;
        private int? mActiveChampion;

        public BattleTracker(PlayerTracker ownPlayer, PlayerTracker enemyPlayer, PlayerTracker activePlayer, ITurnTimer turnTimer, MatchType matchType)
        {
            mOwnPlayer = ownPlayer;
            mEnemyPlayer = enemyPlayer;
            mActivePlayer = activePlayer;
            TurnTimer = turnTimer;
            MatchType = matchType;
        }

        public ITurnTimer TurnTimer { get; private set; }
        public MatchType MatchType { get; private set; }
        public bool MissionEnded { get; private set; }

        /// <summary>
        /// Only meaningful once MissionEnded is set.
        /// </summary>
        public bool OwnPlayerHasWon { get; private set; }

        public PlayerTracker ActivePlayer
        {
            get { return mActivePlayer; }
        }

        public void SpawnCore(CoreSpawnVisualizationEvent @event)
        {
            var owner = GetPlayer(@event.PlayerId);
            owner.CoreID = @event.AgentId;
            owner.Health[@event.AgentId] = @event.Health;
            owner.Aether[@event.AgentId] = @event.Aether.CurrentAether;
        }

        /// <summary>
        /// A spawn is always initiated by the player whose turn it is.
        /// </summary>
        public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent @event)
        {
            mActivePlayer.PendingSpawns++;
        }

        public void SpawnCharacter(CharacterSpawnVisualizationEvent @event)
        {
            var owner = GetPlayer(@event.PlayerId);
            owner.Health[@event.AgentId] = @event.Health;
            owner.Aether[@event.AgentId] = 0;
            if (owner.PendingSpawns > 0)
                owner.PendingSpawns--;
        }

        public bool ContainsAgent(int agentId)
        {
            return FindOwner(agentId) != null;
        }

        public void StartAgentTurn(AgentSelectionVisualizationEvent @event)
        {
            mActiveChampion = @event.AgentID;
            // An agent the tracker does not know leaves the active player as it was.
            var owner = FindOwner(@event.AgentID);
            if (owner != null)
                mActivePlayer = owner;
        }

        public void EndAgentTurn()
        {
            mActiveChampion = null;
        }

        public bool IsActiveChampion(int agentId)
        {
            return mActiveChampion == agentId;
        }

        public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent @event)
        {
            var owner = FindOwner(@event.AttackerId);
            if (owner != null)
                owner.ActivityCount++;
        }

        public void DespawnAgent(AgentDespawnVisualizationEvent @event)
        {
            var owner = FindOwner(@event.AgentID);
            if (owner == null)
                return;
            owner.Health.Remove(@event.AgentID);
            owner.Aether.Remove(@event.AgentID);
            if (IsActiveChampion(@event.AgentID))
                mActiveChampion = null;
        }

        public void EndMission(EndMissionVisualizationEvent @event)
        {
            MissionEnded = true;
            OwnPlayerHasWon = @event.MissionOutcome.IsWinning(mOwnPlayer.ID);
        }

        /// <summary>
        /// A core losing health and a champion dropping to zero are told to the crowd; healing
        /// and unknown agents are only recorded or ignored.
        /// </summary>
        public void SetHealth(int agentId, int health)
        {
            var owner = FindOwner(agentId);
            if (owner == null)
                return;

            var previous = owner.Health[agentId];
            owner.Health[agentId] = health;

            if (owner.CoreID == agentId)
            {
                if (health < previous)
                    BattleStateEventMessagingSystem.Instance.SendMessage(new BattleStateInterpreter.CoreHitEvent(owner.IsOwn));
            }
            else if (health <= 0 && previous > 0)
            {
                BattleStateEventMessagingSystem.Instance.SendMessage(new BattleStateInterpreter.ChampionDefeatedEvent(owner.IsOwn));
            }
        }

        public void SetAether(int agentId, int aether)
        {
            var owner = FindOwner(agentId);
            if (owner != null)
                owner.Aether[agentId] = aether;
        }

        private PlayerTracker GetPlayer(ulong playerId)
        {
            return playerId == mOwnPlayer.ID ? mOwnPlayer : mEnemyPlayer;
        }

        private PlayerTracker FindOwner(int agentId)
        {
            if (mOwnPlayer.Health.ContainsKey(agentId))
                return mOwnPlayer;
            if (mEnemyPlayer.Health.ContainsKey(agentId))
                return mEnemyPlayer;
            return null;
        }
    }
}
