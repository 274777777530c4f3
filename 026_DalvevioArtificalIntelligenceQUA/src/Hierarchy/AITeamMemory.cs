/*
 * Keeps a team's shared picture of other agents as snapshot lists, split into allies, neutrals and
 * enemies, and into visible, known, invisible and threat subsets. UpdateBaseLists rebuilds the
 * "all" lists from the team info component and reuses one cached snapshot per entity.
 * UpdateDynamicLists then builds the visible and known subsets by merging what each team agent
 * sees privately, so it should run after the base lists are current. The known, invisible and
 * threat enemy lists and the known neutral list are not stored here. They are read through from
 * the team's runtime data, so changes made here show up on that object. UpdatePassiveVisible then
 * pushes the merged view back into each agent.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    public class AITeamMemory
    {
        private readonly IAITeam mAITeam;
        private readonly TeamInfoComponent mTeamInfoComponent;
        /// <summary>
        /// Reads through to the team's runtime data and yields null when no team is set, unlike the
        /// getter-only lists below, which this class owns and never replaces.
        /// </summary>
        public List<IAgentSnapshot> InvisibleEnemySnapshots => mAITeam?.RuntimeDataEvent.InvisibleEnemySnapshots;
        public List<IAgentSnapshot> KnownEnemySnapshots => mAITeam?.RuntimeDataEvent.KnownEnemySnapshots;
        public List<IAgentSnapshot> KnownThreatSnapshots => mAITeam?.RuntimeDataEvent.KnownThreatSnapshots;
        public List<IAgentSnapshot> KnownNeutralSnapshots => mAITeam?.RuntimeDataEvent.KnownNeutralSnapshots;
        /// <summary>
        /// Rebuilt on every UpdateBaseLists call from allies, then neutrals, then enemies, in that
        /// order.
        /// </summary>
        public List<IAgentSnapshot> AllSnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> AllAllySnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> AllEnemySnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> VisibleEnemySnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> VisibleThreatSnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> AllNeutralSnapshots { get; } = new List<IAgentSnapshot>();
        public List<IAgentSnapshot> VisibleNeutralSnapshots { get; } = new List<IAgentSnapshot>();
        public Dictionary<AISquad, List<IAgentSnapshot>> VisibleSquadThreatSnapshots { get; } = new Dictionary<AISquad, List<IAgentSnapshot>>();
        
        public AITeamMemory(IAITeam aiTeam, TeamInfoComponent teamInfoComponent)
        {
            this.mAITeam = aiTeam;
            this.mTeamInfoComponent = teamInfoComponent;
        }
        
        /// <summary>
        /// Expects AllEnemySnapshots and AllNeutralSnapshots to be current, because any of them not
        /// seen now has its position downgraded, with lastProcessedRound as the last-seen
        /// timestamp.
        /// </summary>
        public void UpdateDynamicLists(int lastProcessedRound)
        {
            VisibleEnemySnapshots.Clear();
            // Takes the union of every agent's actively seen enemies; the set drops duplicates
            // when several agents see the same enemy.
            var visibleEnemySnapshots = new HashSet<IAgentSnapshot>(mAITeam.SelectMany(a => a.AIAgentContext.AIAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots)).ToArray();
            VisibleEnemySnapshots.AddRange(visibleEnemySnapshots);

            AllEnemySnapshots.Where(a => !VisibleEnemySnapshots.Contains(a)).Apply(snapshot => SetNoLongerVisibleLKPToLastSeen(snapshot, lastProcessedRound));

            // Enemies that any agent recorded as disappeared stay known while unseen, which is how
            // they end up as invisible entries below.
            var priorAvailableEnemies = new HashSet<IAgentSnapshot>(mAITeam.SelectMany(a => a.AIAgentContext.AIAgentContextDataComponent.PrivateDisappearedEnemyDataDict.Keys)).ToList();
            KnownEnemySnapshots.AddRange(priorAvailableEnemies.Where(a => !KnownEnemySnapshots.Contains(a)));
            var nonDisappearedVisibleEnemySnapshots = VisibleEnemySnapshots.Where(a => !KnownEnemySnapshots.Contains(a)).ToList();
            KnownEnemySnapshots.AddRange(nonDisappearedVisibleEnemySnapshots.Where(a => !KnownEnemySnapshots.Contains(a)));

            // Removal works on a copy, because removing from the list being enumerated would
            // throw.
            KnownEnemySnapshots.Where(a => a.Entity.IsAgentDeadOrDespawnedOrInShock()).ToList().Apply(a => KnownEnemySnapshots.Remove(a));

            InvisibleEnemySnapshots.Clear();
            // Invisible means known minus visible: known {A,B,C} with visible {B} gives {A,C}.
            var invisibleEnemySnapshots = KnownEnemySnapshots.Where(a => !VisibleEnemySnapshots.Contains(a)).ToList();
            InvisibleEnemySnapshots.AddRange(invisibleEnemySnapshots);

            KnownThreatSnapshots.Clear();
            // A known enemy counts as a threat only if it has a last known position of an
            // investigatable type and a consciousness state other than unconscious. An enemy
            // without a ConsciousnessStateComponent is never a threat, because the null check
            // rejects it.
            var knownThreats = KnownEnemySnapshots.Where(knownEnemySnapshot =>
            {
                if (!knownEnemySnapshot.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes))
                {
                    return false;
                }
                
                knownEnemySnapshot.Entity.TryGetComponent<ConsciousnessStateComponent>(out ConsciousnessStateComponent consciousnessState);

                return consciousnessState != null && consciousnessState.CurrentState.Id != GameLogicIDs.States.Unconscious;
            }).ToList();
            KnownThreatSnapshots.AddRange(knownThreats);

            VisibleThreatSnapshots.Clear();
            // Visible threats are the intersection of the two lists, kept in the order of
            // VisibleEnemySnapshots.
            VisibleThreatSnapshots.AddRange(VisibleEnemySnapshots.Where(a => KnownThreatSnapshots.Contains(a)));
            VisibleNeutralSnapshots.Clear();

            var visibleNeutralSnapshots = new HashSet<IAgentSnapshot>(mAITeam.SelectMany(a => a.AIAgentContext.AIAgentContextDataComponent.PrivateVisibleNeutralSnapshots)).ToList();
            VisibleNeutralSnapshots.AddRange(visibleNeutralSnapshots);

            // Neutrals follow the enemy steps, but the known neutral list is only added to and
            // pruned of dead agents, never cleared, and it has no disappeared source.
            AllNeutralSnapshots.Where(a => !VisibleNeutralSnapshots.Contains(a)).Apply(snapshot => SetNoLongerVisibleLKPToLastSeen(snapshot, lastProcessedRound));
            var newKnownNeutralSnapshots = VisibleNeutralSnapshots.Where(a => !KnownNeutralSnapshots.Contains(a)).ToList();
            KnownNeutralSnapshots.AddRange(newKnownNeutralSnapshots);

            KnownNeutralSnapshots.Where(a => a.Entity.IsAgentDeadOrDespawnedOrInShock()).ToList().Apply(a => KnownNeutralSnapshots.Remove(a));

            UpdatePassiveVisible();
        }

        /// <summary>
        /// Downgrades a Visible last known position to LastSeen and stamps it with the round; other
        /// types are left alone, so the stamp keeps the first round the agent went unseen. For
        /// example, an agent seen through round 10 and then processed at 11 and 12 becomes LastSeen
        /// stamped 11, and the call at 12 changes nothing.
        /// </summary>
        private static void SetNoLongerVisibleLKPToLastSeen(IAgentSnapshot enemySnapshot, int lastProcessedRound)
        {
            if (enemySnapshot.TryGetLastKnownPosition(out var lastKnownPosition, null))
            {
                var lastKnownPositionData = lastKnownPosition.GetData<LastKnownPositionData>();
                
                if (lastKnownPositionData.Type == LastKnownPositionType.Visible)
                {
                    lastKnownPositionData.Type = LastKnownPositionType.LastSeen;
                    lastKnownPosition.LastUpdatedTimestamp = lastProcessedRound;
                }
            }
        }

        /// <summary>
        /// Gives each agent passive knowledge of enemies a teammate sees actively. Each entity the
        /// agent's detection component reports as theoretically visible is matched by entity to the
        /// team's visible snapshot. That snapshot goes into the agent's passive list unless it is
        /// already in its passive or active list. Entities without a team-visible snapshot are
        /// dropped by NotNull.
        /// </summary>
        private void UpdatePassiveVisible()
        {
            foreach (var aiAgent in mAITeam)
            {
                var detectionComponent = aiAgent.AIAgentContext.DetectionComponent;

                var passivesnapshots = aiAgent.AIAgentContext.AIAgentContextDataComponent.PrivatePassiveVisibleEnemySnapshots;
                var activesnapshots = aiAgent.AIAgentContext.AIAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots;

                detectionComponent.TheoreticallyVisibleEntities
                    .Select(entity => VisibleEnemySnapshots.FirstOrDefault(snapshot => snapshot.Entity == entity)).NotNull()
                    .Where(c => !passivesnapshots.Contains(c) && !activesnapshots.Contains(c))
                    .Apply(d => passivesnapshots.Add(d));
            }
        }

        /// <summary>
        /// Keeps at most one cached snapshot per entity: a new one is created only when
        /// SingleOrDefault finds none, and SingleOrDefault would throw if two existed.
        /// </summary>
        public void UpdateBaseLists(int currentRound)
{
    AllSnapshots.Clear();
    
    var teamID = mAITeam.Team.ID;
        
    // Candidates exclude dead or despawned agents but not agents in shock. Those are still updated
    // and stamped here, then dropped from the cache by the removal loop below.
    var allyEntities = mTeamInfoComponent.GetAllFriendlyTeamsFor(teamID).Select(team => mTeamInfoComponent[team]).SelectMany(team => team)
        .Where(a => !a.IsAgentDeadOrDespawned()).ToList();

    foreach (var ally in allyEntities)
    {
        var curCachedSnapshot = AllAllySnapshots.SingleOrDefault(a => a.Entity == ally);

        if (curCachedSnapshot == null)
        {
            curCachedSnapshot = AgentSnapshot.Create(ally, mAITeam.PointOfInterestManagement);
            AllAllySnapshots.Add(curCachedSnapshot);
        }
            
        curCachedSnapshot.Update();
            
        // Allies are always treated as seen, so their position is stamped Visible at currentRound,
        // passing the entities of this team's agents.
        mAITeam.PointOfInterestManagement.SetLastKnownPositionFor(ally, ally.GetAgentGridPosition(), LastKnownPositionType.Visible, currentRound, mAITeam.Select(a => a.Entity).ToArray());
    }

    // Iterates a copy so removal does not disturb the enumeration.
    foreach (var allyEntity in AllAllySnapshots.ToList().Where(a => a.Entity.IsAgentDeadOrDespawnedOrInShock()))
    {
        AllAllySnapshots.Remove(allyEntity);
    }
    
    AllSnapshots.AddRange(AllAllySnapshots);

    var neutralEntities = mTeamInfoComponent.GetAllNeutralTeamsFor(teamID).Select(team => mTeamInfoComponent[team]).SelectMany(team => team)
        .Where(a => !a.IsAgentDeadOrDespawned()).ToList();

    foreach (var neutral in neutralEntities)
    {
        var curCachedSnapshot = AllNeutralSnapshots.SingleOrDefault(a => a.Entity == neutral);

        if (curCachedSnapshot == null)
        {
            curCachedSnapshot = AgentSnapshot.Create(neutral, mAITeam.PointOfInterestManagement);
            AllNeutralSnapshots.Add(curCachedSnapshot);
        }
            
        curCachedSnapshot.Update();
    }

    foreach (var allyEntity in AllNeutralSnapshots.ToList().Where(a => a.Entity.IsAgentDeadOrDespawnedOrInShock()))
    {
        AllNeutralSnapshots.Remove(allyEntity);
    }
    
    AllSnapshots.AddRange(AllNeutralSnapshots);

    var hostileTeams = mTeamInfoComponent.GetAllHostileTeamsFor(teamID);
    var hostileEntities = hostileTeams.Select(team => mTeamInfoComponent[team]).SelectMany(team => team).Where(a => !a.IsAgentDeadOrDespawned()).ToList();
        
    foreach (var enemy in hostileEntities)
    {
        var curCachedSnapshot = AllEnemySnapshots.SingleOrDefault(a => a.Entity == enemy);

        if (curCachedSnapshot == null)
        {
            curCachedSnapshot = AgentSnapshot.Create(enemy, mAITeam.PointOfInterestManagement);
            AllEnemySnapshots.Add(curCachedSnapshot);
        }
            
        curCachedSnapshot.Update();
    }
        
    // An enemy is also dropped when its team is no longer hostile. It is removed from the derived
    // enemy lists too, so none of them keeps a stale snapshot.
    foreach (var enemySnapshot in AllEnemySnapshots.ToList().Where(a => a.Entity.IsAgentDeadOrDespawnedOrInShock() || !hostileEntities.Contains(a.Entity)))
    {
        AllEnemySnapshots.Remove(enemySnapshot);
        KnownEnemySnapshots.Remove(enemySnapshot);
        InvisibleEnemySnapshots.Remove(enemySnapshot);
        VisibleEnemySnapshots.Remove(enemySnapshot);
        KnownThreatSnapshots.Remove(enemySnapshot);
    }
        
    AllSnapshots.AddRange(AllEnemySnapshots);
}

        /// <summary>
        /// Clears the dictionary first, so it holds only the squad passed in, mapped to the union
        /// of its members' actively seen enemies with no threat filter applied.
        /// </summary>
        public void UpdateVisibleSquadThreatSnapshots(AISquad aiSquad)
        {
            VisibleSquadThreatSnapshots.Clear();

            var visibleEnemiesForSquad = new HashSet<IAgentSnapshot>();

            foreach (var squadMember in aiSquad)
            {
                visibleEnemiesForSquad.AddMany(squadMember.AIAgentContext.AIAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots);
            }
            
            VisibleSquadThreatSnapshots.Add(aiSquad, visibleEnemiesForSquad.ToList());
        }
    }
}
