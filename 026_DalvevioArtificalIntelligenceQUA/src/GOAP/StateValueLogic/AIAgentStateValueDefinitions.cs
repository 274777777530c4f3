/*
 * Holds the single instances of AIAgentStateValueDefinition used as keys for agent state values.
 * The fixed names are static readonly fields built once at type initialization. HasActionTag and
 * HasAffliction build a name from a prefix and their parameter and pass it to
 * GetParameterDefinition, which caches instances by name in a shared dictionary under a lock, so
 * repeated and concurrent calls for the same parameter return the same object.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// The named state values every agent state can hold. Definitions are compared by reference,
    /// so each name exists exactly once; the parameterised ones (per action tag, per affliction)
    /// are made on first use and handed out again for the same parameter.
    /// </summary>
    public static class AIAgentStateValueDefinitions
    {
        /// <summary>
        /// Each field is built once when the class is initialized, so every use of, for example,
        /// Health across the program refers to one object. The string repeats the field name; these
        /// instances are not stored in the parameter dictionary.
        /// </summary>
        public static readonly AIAgentStateValueDefinition AliveAllies = new AIAgentStateValueDefinition("AliveAllies");
        public static readonly AIAgentStateValueDefinition AlliesInBuffRange = new AIAgentStateValueDefinition("AlliesInBuffRange");
        public static readonly AIAgentStateValueDefinition AllyBuffRangeImprovement = new AIAgentStateValueDefinition("AllyBuffRangeImprovement");
        public static readonly AIAgentStateValueDefinition AuthorityClose = new AIAgentStateValueDefinition("AuthorityClose");
        public static readonly AIAgentStateValueDefinition AwarenessState = new AIAgentStateValueDefinition("AwarenessState");
        public static readonly AIAgentStateValueDefinition BetterCellReachable = new AIAgentStateValueDefinition("BetterCellReachable");
        public static readonly AIAgentStateValueDefinition Boredom = new AIAgentStateValueDefinition("Boredom");
        public static readonly AIAgentStateValueDefinition CallForReinforcements = new AIAgentStateValueDefinition("CallForReinforcements");
        public static readonly AIAgentStateValueDefinition CannotRun = new AIAgentStateValueDefinition("CannotRun");
        public static readonly AIAgentStateValueDefinition CoverAndWeaponRangeFactor = new AIAgentStateValueDefinition("CoverAndWeaponRangeFactor");
        public static readonly AIAgentStateValueDefinition DebugValue = new AIAgentStateValueDefinition("DebugValue");
        public static readonly AIAgentStateValueDefinition Enraged = new AIAgentStateValueDefinition("Enraged");
        public static readonly AIAgentStateValueDefinition FleeMap = new AIAgentStateValueDefinition("FleeMap");
        public static readonly AIAgentStateValueDefinition GuardPointActivityExecutionsLeft = new AIAgentStateValueDefinition("GuardPointActivityExecutionsLeft");
        public static readonly AIAgentStateValueDefinition GuardPointDistance = new AIAgentStateValueDefinition("GuardPointDistance");
        public static readonly AIAgentStateValueDefinition GuardPointIsSet = new AIAgentStateValueDefinition("GuardPointIsSet");
        public static readonly AIAgentStateValueDefinition GuardPointViewDirectionDeviation = new AIAgentStateValueDefinition("GuardPointViewDirectionDeviation");
        public static readonly AIAgentStateValueDefinition HasActiveSquadCommand = new AIAgentStateValueDefinition("HasActiveSquadCommand");
        public static readonly AIAgentStateValueDefinition HasLastSuspiciousPosition = new AIAgentStateValueDefinition("HasLastSuspiciousPosition");
        public static readonly AIAgentStateValueDefinition Health = new AIAgentStateValueDefinition("Health");
        public static readonly AIAgentStateValueDefinition InRangeToClearClosestLKP = new AIAgentStateValueDefinition("InRangeToClearClosestLKP");
        public static readonly AIAgentStateValueDefinition InvisibleLastKnownPositionTeamEnemyCount = new AIAgentStateValueDefinition("InvisibleLastKnownPositionTeamEnemyCount");
        public static readonly AIAgentStateValueDefinition IsInSquadCommandArea = new AIAgentStateValueDefinition("IsInSquadCommandArea");
        public static readonly AIAgentStateValueDefinition KnownEnemyInRangeForMelee = new AIAgentStateValueDefinition("KnownEnemyInRangeForMelee");
        public static readonly AIAgentStateValueDefinition KnownTeamEnemyCount = new AIAgentStateValueDefinition("KnownTeamEnemyCount");
        public static readonly AIAgentStateValueDefinition LastRoundAndVisibleTeamEnemyCount = new AIAgentStateValueDefinition("LastRoundAndVisibleTeamEnemyCount");
        public static readonly AIAgentStateValueDefinition LastSuspiciousPositionViewDirectionDeviation = new AIAgentStateValueDefinition("LastSuspiciousPositionViewDirectionDeviation");
        public static readonly AIAgentStateValueDefinition LookoutDuty = new AIAgentStateValueDefinition("LookoutDuty");
        public static readonly AIAgentStateValueDefinition MovementActionPoints = new AIAgentStateValueDefinition("MovementActionPoints");
        public static readonly AIAgentStateValueDefinition OptimalCoverFactor = new AIAgentStateValueDefinition("OptimalCoverFactor");
        public static readonly AIAgentStateValueDefinition OptimalWeaponRangeFactor = new AIAgentStateValueDefinition("OptimalWeaponRangeFactor");
        public static readonly AIAgentStateValueDefinition PatrolPointActivityExecutionsLeft = new AIAgentStateValueDefinition("PatrolPointActivityExecutionsLeft");
        public static readonly AIAgentStateValueDefinition PatrolPointDistance = new AIAgentStateValueDefinition("PatrolPointDistance");
        public static readonly AIAgentStateValueDefinition PatrolRouteSet = new AIAgentStateValueDefinition("PatrolRouteSet");
        public static readonly AIAgentStateValueDefinition PointOfInterestAssignedAtPosition = new AIAgentStateValueDefinition("PointOfInterestAssignedAtPosition");
        public static readonly AIAgentStateValueDefinition PointsOfInterestAssigned = new AIAgentStateValueDefinition("PointsOfInterestAssigned");
        public static readonly AIAgentStateValueDefinition Rage = new AIAgentStateValueDefinition("Rage");
        public static readonly AIAgentStateValueDefinition RecentAndVisibleTeamEnemyCount = new AIAgentStateValueDefinition("RecentAndVisibleTeamEnemyCount");
        public static readonly AIAgentStateValueDefinition RemainingActionsToBurn = new AIAgentStateValueDefinition("RemainingActionsToBurn");
        public static readonly AIAgentStateValueDefinition RoundsInAwarenessState = new AIAgentStateValueDefinition("RoundsInAwarenessState");
        public static readonly AIAgentStateValueDefinition RoundsSinceTeamEnemyContact = new AIAgentStateValueDefinition("RoundsSinceTeamEnemyContact");
        public static readonly AIAgentStateValueDefinition Safety = new AIAgentStateValueDefinition("Safety");
        public static readonly AIAgentStateValueDefinition SquadCommandType = new AIAgentStateValueDefinition("SquadCommandType");
        public static readonly AIAgentStateValueDefinition StanceProne = new AIAgentStateValueDefinition("StanceProne");
        public static readonly AIAgentStateValueDefinition StandardActionPoints = new AIAgentStateValueDefinition("StandardActionPoints");
        public static readonly AIAgentStateValueDefinition Surrender = new AIAgentStateValueDefinition("Surrender");
        public static readonly AIAgentStateValueDefinition TeamMinimumAwarenessState = new AIAgentStateValueDefinition("TeamMinimumAwarenessState");
        public static readonly AIAgentStateValueDefinition UnsharedInformation = new AIAgentStateValueDefinition("UnsharedInformation");
        public static readonly AIAgentStateValueDefinition VisiblePrivateEnemyCount = new AIAgentStateValueDefinition("VisiblePrivateEnemyCount");
        public static readonly AIAgentStateValueDefinition VisibleSquadThreatCount = new AIAgentStateValueDefinition("VisibleSquadThreatCount");
        public static readonly AIAgentStateValueDefinition VisibleTeamEnemyCount = new AIAgentStateValueDefinition("VisibleTeamEnemyCount");
        public static readonly AIAgentStateValueDefinition WeaponEffectiveRange = new AIAgentStateValueDefinition("WeaponEffectiveRange");
        public static readonly AIAgentStateValueDefinition WeaponEquipped = new AIAgentStateValueDefinition("WeaponEquipped");

        /// <summary>
        /// Cache of the parameterised definitions, keyed by the full generated name. Nothing here
        /// removes entries, so one entry stays for each distinct tag name or affliction id ever
        /// requested. It also serves as the lock object.
        /// </summary>
        private static readonly Dictionary<string, AIAgentStateValueDefinition> mParameterDefinitions =
            new Dictionary<string, AIAgentStateValueDefinition>();

        /// <summary>
        /// One if the agent can currently perform an action with this tag, zero if not.
        /// </summary>
        public static AIAgentStateValueDefinition HasActionTag(AgentActionTag agentActionTag)
        {
            // Keyed by the tag's Name alone, so two AgentActionTag objects with the same name
            // share one definition. Example: a tag whose Name is Melee maps to
            // "HasActionTag_Melee" on every call.
            return GetParameterDefinition("HasActionTag_" + agentActionTag.Name);
        }

        /// <summary>
        /// One if the agent suffers from the affliction (status effect) with this id, zero if not.
        /// </summary>
        public static AIAgentStateValueDefinition HasAffliction(int afflictionId)
        {
            // The id is appended as text, so id 12 gives "HasAffliction_12"; the separate prefixes
            // keep affliction and tag names from sharing an entry.
            return GetParameterDefinition("HasAffliction_" + afflictionId);
        }

        /// <summary>
        /// Creates an AiAgentStateValueParameterDefinition only on a cache miss and stores it
        /// before returning, so every later call with the same name gets the identical instance.
        /// </summary>
        private static AIAgentStateValueDefinition GetParameterDefinition(string name)
        {
            // The lock makes the lookup and the insert a single step; without it two threads could
            // both miss, each create a definition and hand out different objects for one name,
            // which breaks comparison by reference. Dictionary also does not support concurrent
            // writes.
            lock (mParameterDefinitions)
            {
                AIAgentStateValueDefinition definition;
                if (!mParameterDefinitions.TryGetValue(name, out definition))
                {
                    // The declared return type is AIAgentStateValueDefinition, but the instance
                    // stored and returned is the parameter subtype.
                    definition = new AiAgentStateValueParameterDefinition(name);
                    mParameterDefinitions[name] = definition;
                }

                return definition;
            }
        }
    }
}
