/*
 * Defines the movement actions a goal-oriented planner can pick for an AI agent, and hands them
 * out as one list. Each action is built once by a fluent builder chain. The chain sets a name and
 * static cost, the roles allowed to use it, and the state effects it lists. Next come a block of
 * assessments (proximity, path, cover, hazard avoidance and others) closed by
 * BuildReachablePositionsActivityAssessmentAdapter. Then come preconditions on the agent's state,
 * a walking or sprinting tag and, for some actions, a fallback action. Get gathers the static
 * fields into a fresh list on each call.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using UnityEngine;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions
{
    /// <summary>
    /// Holds every movement action as a static readonly field. C# runs static field initializers in
    /// textual order, so a field passed to WithFallback must be declared above the field that uses
    /// it. A fallback declared further down would still be null when the builder receives it. Every
    /// action here requires StanceProne to be 0. Every action tagged Movement_Sprinting passes
    /// sprint and includeOwnPosition true, and every Movement_Walking action sprint false. Keep
    /// these patterns when adding an action.
    /// </summary>
    public static class AIAgentMovementActionDefinitionRepository
    {
        /// <summary>
        /// Reading these fields means the class's static initializers have already run, so every
        /// entry is built before the list is filled, and the list order need not follow declaration
        /// order. A new list is created on each call, so a caller that adds or removes entries
        /// changes only its own copy. All 28 fields of the class are listed; a new action field is
        /// not returned unless it is also added to this initializer.
        /// </summary>
        public static List<AIAgentActionDefinition> Get()
        {
            return new List<AIAgentActionDefinition>
            {
                RunToAlliesPosition,
                IdleRandomMovement,
                WalkToPatrolPoint,
                RunToPatrolPoint,
                WalkToGuardPoint,
                WalkToPacifiedGuardPoint,
                RunToGuardPoint,
                RunToClosestLKP,
                RunAroundLookingForEnemies,
                WalkAroundLookingForATarget,
                BattleMoveWithCover,
                BattleAdvanceWithCover,
                BattleAdvanceMelee,
                RepositionToDefendArea,
                WalkToSurvivalCover,
                RunToSurvivalCover,
                RunToSafety,
                WalkToSafety,
                FleeFromMap,
                WalkToAoIDefender,
                WalkToAoIAttacker,
                SprintToAoIDefender,
                SprintToAoIAttacker,
                RunToAuthority,
                WalkToAuthority,
                WalkToPoI,
                BattleLimpMelee,
                BattleLimpWithCover
            };
        }

        /// <summary>
        /// Walking action open to every role, with cost 50, the same as the cheapest sprint
        /// actions. It needs PointsOfInterestAssigned above 0 and lists
        /// PointOfInterestAssignedAtPosition set to 1 as its effect. The assigned-point provider is
        /// constructed twice with the same arguments, once for the proximity assessment and once
        /// for the path. Changing the point type or flag in one call means changing it in the other
        /// as well, so both keep aiming at the same target.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToPoI = new AIAgentActionDefinitionBuilder().WithName("WalkToPoI").WithStaticCost(50).WithRolePoolAll()
            .WithEffect(AIAgentStateValueDefinitions.PointOfInterestAssignedAtPosition.SetTo(1f))
            .BeginAssessments()
                .WithProximity(ActivityAssessmentTargetPositionProviders.AssignedPointOfInterest(PointOfInterestType.ALL, true), 1f)
                .WithPath(ActivityAssessmentTargetPositionProviders.AssignedPointOfInterest(PointOfInterestType.ALL, true), 2f, 1f, 0.75f, false, true)
                .WithMoveAndShootMovement(1f, false, 0f).WithHazardAvoidance()
                .WithMinimumDistanceToCurrentPosition(1f, 4).BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.PointsOfInterestAssigned > 0f)
                .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithActionTag(AgentActionTags.Movement_Walking).Build();

        /// <summary>
        /// Civilian-only walk toward the closest authority, cost 500, listing AuthorityClose set to
        /// 1. It is the fallback of RunToAuthority and must stay declared above it. Unlike the
        /// running variant, its proximity call passes explicit zero arguments and Average
        /// aggregation. Its path uses the short overload with only a weight.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToAuthority = new AIAgentActionDefinitionBuilder().WithName("WalkToAuthority").WithStaticCost(500)
            .WithRolePool(AIAgentRoles.Civilian).WithEffect(AIAgentStateValueDefinitions.AuthorityClose.SetTo(1f)).BeginAssessments()
            .WithProximity(ActivityAssessmentTargetPositionProviders.ClosestAuthorityProvider, 3f, 0f, 0f, false, PositionProximityActivityAssessment.AggregationType.Average).WithPath(ActivityAssessmentTargetPositionProviders.ClosestAuthorityProvider, 1.5f)
            .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithActionTag(AgentActionTags.Movement_Walking).Build();

        /// <summary>
        /// Sprinting version of WalkToAuthority with the same effect, at cost 50 against the walk's
        /// 500, a gap of 450. Its path call passes true as the fifth argument, in line with the
        /// true sprint flag given to the adapter, while the walk passes only the provider and a
        /// weight.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToAuthority = new AIAgentActionDefinitionBuilder().WithName("RunToAuthority").WithStaticCost(50).WithRolePool(AIAgentRoles.Civilian)
            .WithEffect(AIAgentStateValueDefinitions.AuthorityClose.SetTo(1f)).BeginAssessments().WithProximity(ActivityAssessmentTargetPositionProviders.ClosestAuthorityProvider, 3f)
            .WithPath(ActivityAssessmentTargetPositionProviders.ClosestAuthorityProvider, 1.5f, 1f, 0.75f, true).WithHazardAvoidance()
            .BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithActionTag(AgentActionTags.Movement_Sprinting)
            .WithFallback(WalkToAuthority).Build();

        /// <summary>
        /// Walks into the squad command area while a squad command is active, AwarenessState is at
        /// least 0 and SquadCommandType equals -1. It lists IsInSquadCommandArea set to 1 and costs
        /// 500. SprintToAoIDefender and SprintToAoIAttacker both name it as fallback, so it must
        /// stay above both. Besides the area and path assessments it adds enemy avoidance and
        /// optimal distance to enemies.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToAoIDefender = new AIAgentActionDefinitionBuilder().WithName("WalkToAoIDefender").WithStaticCost(500)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.IsInSquadCommandArea.SetTo(1f)).BeginAssessments().WithInAreaOfInterest(2f).WithHazardAvoidance()
            .WithPath(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 2f, 1f, 0.25f).WithEnemyAvoidance().WithOptimalDistanceToEnemies()
            .WithMoveAndShootMovement(2f, false).BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne()).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f)
            .WithPrecondition(AIAgentStateValueDefinitions.SquadCommandType == -1f).WithActionTag(AgentActionTags.Movement_Walking).Build();

        /// <summary>
        /// Carries the Movement_Sprinting tag and passes sprint and includeOwnPosition true. It has
        /// no AwarenessState or SquadCommandType precondition, unlike the other three AoI actions.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToAoIAttacker = new AIAgentActionDefinitionBuilder().WithName("WalkToAoIAttacker").WithStaticCost(500)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.IsInSquadCommandArea.SetTo(1f)).BeginAssessments().WithInAreaOfInterest(3f, true).WithMoveAndShootMovement(2f, true)
            .WithHazardAvoidance().WithPath(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 3f, 1f, 0.3f).WithProximity(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 1f, 0f, 0f, false, PositionProximityActivityAssessment.AggregationType.Average)
            .WithMinimumDistanceToCurrentPosition(3f, 4).BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
            .WithActionTag(AgentActionTags.Movement_Sprinting).Build();

        /// <summary>
        /// Sprint action for the Basic, Buffer, Flanker and Defender roles, cost 50, whose effect
        /// is written as FleeMap + 2f rather than with SetTo or |. Its StanceProne precondition
        /// comes before BeginAssessments, unlike every other action here, so the builder accepts
        /// preconditions at that stage too. The assessments combine cover against enemies,
        /// WithSafetyDistanceToNeutralAndEnemy(1f, 14), a 0.2 minimum distance to allies and
        /// WithTowardsMapBorder. It has no fallback.
        /// </summary>
        internal static readonly AIAgentActionDefinition FleeFromMap = new AIAgentActionDefinitionBuilder().WithName("FleeFromMap").WithStaticCost(50)
            .WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Buffer, AIAgentRoles.Flanker, AIAgentRoles.Defender)
            .WithEffect(AIAgentStateValueDefinitions.FleeMap + 2f).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).BeginAssessments()
            .WithCoverAgainstEnemies().WithSafetyDistanceToNeutralAndEnemy(1f, 14).WithMinimumDistanceToAllies(0.2f).WithTowardsMapBorder()
            .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithActionTag(AgentActionTags.Movement_Sprinting).Build();

        /// <summary>
        /// Walking action open to all roles, cost 500, listing OptimalCoverFactor | 1f.
        /// BetterCellReachable &gt; 0 is added through WithDynamicPrecondition rather than
        /// WithPrecondition, the same split used by RunToSurvivalCover, BattleMoveWithCover and
        /// BattleLimpWithCover. WithCoverAgainstEnemies appears twice, first with (1f, true) and
        /// later with defaults. A Defender override of 1f follows the known-enemies proximity, and
        /// one of 0f follows the optimal enemy distance. Reordering the chain can change which
        /// assessment an override follows.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToSurvivalCover = new AIAgentActionDefinitionBuilder().WithName("WalkToSurvivalCover").WithStaticCost(500)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f).BeginAssessments().WithCoverAgainstEnemies(1f, true)
            .WithMoveAndShootMovement(1f, false).WithHazardAvoidance().WithPath(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 3f, 1f, 0.3f, true)
            .WithProximity(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI).WithProximity(ActivityAssessmentTargetPositionProviders.KnownEnemiesPositionProvider(), 0f, 0f, 0f, true)
            .WithRoleOverrideModifier(AIAgentRoles.Defender, 1f).WithCoverAgainstEnemies().WithOptimalDistanceToEnemies()
            .WithRoleOverrideModifier(AIAgentRoles.Defender, 0f).BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithDynamicPrecondition(AIAgentStateValueDefinitions.BetterCellReachable > 0f).WithActionTag(AgentActionTags.Movement_Walking).Build();

        /// <summary>
        /// Sprint counterpart of WalkToAoIDefender, with the same four preconditions and effect, at
        /// cost 50 against 500; it falls back to that walk. Its path call passes seven arguments,
        /// the sixth false and the seventh true, where the walk passes four. It also adds cover
        /// against enemies weighted 2 and WithMinimumDistanceToCurrentPosition(3f, 4).
        /// </summary>
        internal static readonly AIAgentActionDefinition SprintToAoIDefender = new AIAgentActionDefinitionBuilder().WithName("SprintToAoIDefender").WithStaticCost(50)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.IsInSquadCommandArea.SetTo(1f)).BeginAssessments().WithInAreaOfInterest(3f).WithHazardAvoidance()
            .WithPath(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 6f, 1f, 0.75f, true, false, true)
            .WithEnemyAvoidance().WithCoverAgainstEnemies(2f).WithMinimumDistanceToCurrentPosition(3f, 4).BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
            .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f).WithPrecondition(AIAgentStateValueDefinitions.SquadCommandType == -1f)
            .WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkToAoIDefender).Build();

        /// <summary>
        /// Matches SprintToAoIDefender up to the path and enemy avoidance, then uses
        /// WithMoveAndShootMovement(1f, true) where that action uses cover. It requires
        /// SquadCommandType equal to 1 rather than -1, so for a given command type at most one of
        /// the two sprints applies. Its fallback is WalkToAoIDefender.
        /// </summary>
        internal static readonly AIAgentActionDefinition SprintToAoIAttacker = new AIAgentActionDefinitionBuilder().WithName("SprintToAoIAttacker").WithStaticCost(50)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.IsInSquadCommandArea.SetTo(1f)).BeginAssessments().WithInAreaOfInterest(3f).WithHazardAvoidance()
            .WithPath(ActivityAssessmentTargetPositionProviders.ClosestPointInTargetAoI, 6f, 1f, 0.75f, true, false, true)
            .WithEnemyAvoidance().WithMoveAndShootMovement(1f, true).WithMinimumDistanceToCurrentPosition(3f, 4).BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
            .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f).WithPrecondition(AIAgentStateValueDefinitions.SquadCommandType == 1f)
            .WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkToAoIDefender).Build();

        /// <summary>
        /// Sprinting version of WalkToSurvivalCover with the same effect and the same dynamic
        /// BetterCellReachable precondition, at cost 300 against 500. Its assessment chain is
        /// shorter: cover (1f, true), MoveAndShoot with true, and hazard avoidance, without the
        /// walk's path, proximity, distance or Defender overrides. It declares no fallback.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToSurvivalCover = new AIAgentActionDefinitionBuilder().WithName("RunToSurvivalCover").WithStaticCost(300)
            .WithRolePoolAll().WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f).BeginAssessments().WithCoverAgainstEnemies(1f, true)
            .WithMoveAndShootMovement(1f, true).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithDynamicPrecondition(AIAgentStateValueDefinitions.BetterCellReachable > 0f).WithActionTag(AgentActionTags.Movement_Sprinting).Build();

        /// <summary>
        /// Civilian walk listing Safety + 3f as its effect, at cost 500. Its assessments are cover
        /// against the closest enemy or neutral, the default safety distance, and proximity to
        /// RecentExplosions with a true flag and Min aggregation. It has no AwarenessState
        /// precondition, while RunToSafety requires AwarenessState equal to 1, so at any other
        /// awareness only this one of the pair applies. It is RunToSafety's fallback and must stay
        /// declared above it.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToSafety = new AIAgentActionDefinitionBuilder().WithName("WalkToSafety").WithStaticCost(500).WithRolePool(AIAgentRoles.Civilian)
            .WithEffect(AIAgentStateValueDefinitions.Safety + 3f)
            .BeginAssessments().WithCoverAgainstClosestEnemyOrNeutral().WithSafetyDistanceToNeutralAndEnemy().WithProximity(ActivityAssessmentTargetPositionProviders.RecentExplosions, 3f, 0f, 0f, true, PositionProximityActivityAssessment.AggregationType.Min)
            .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithActionTag(AgentActionTags.Movement_Walking).Build();

        /// <summary>
        /// Sprinting version of WalkToSafety with identical assessments and effect, at cost 100
        /// against 500. It calls WithRolePools with the single argument Civilian where the walk
        /// calls WithRolePool, so both name only Civilian. It additionally requires AwarenessState
        /// equal to 1.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToSafety = new AIAgentActionDefinitionBuilder().WithName("RunToSafety").WithStaticCost(100).WithRolePools(AIAgentRoles.Civilian)
            .WithEffect(AIAgentStateValueDefinitions.Safety + 3f)
            .BeginAssessments().WithCoverAgainstClosestEnemyOrNeutral().WithSafetyDistanceToNeutralAndEnemy().WithProximity(ActivityAssessmentTargetPositionProviders.RecentExplosions, 3f, 0f, 0f, true, PositionProximityActivityAssessment.AggregationType.Min)
            .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne()).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkToSafety).Build();
    
        /// <summary>
        /// Walking approach toward known enemies for Basic, Flanker, Buffer and BlissZombie agents
        /// that have no weapon. It requires WeaponEquipped and KnownEnemyInRangeForMelee to be zero
        /// and lists KnownEnemyInRangeForMelee | 1f as its effect. It shares BattleAdvanceMelee's
        /// proximity, path and WithMaximumMovement(0.6f) assessments but costs 500 instead of 200.
        /// It lacks that action's squad-distance assessment and CannotRun precondition, so it still
        /// applies when CannotRun is not zero.
        /// </summary>
        internal static readonly AIAgentActionDefinition BattleLimpMelee = new AIAgentActionDefinitionBuilder().WithName("BattleLimpMelee").WithStaticCost(500).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.Buffer, AIAgentRoles.BlissZombie)
            .WithEffect(AIAgentStateValueDefinitions.KnownEnemyInRangeForMelee | 1f)
            .BeginAssessments()
                .WithProximity(ActivityAssessmentTargetPositionProviders.KnownEnemiesPositionProvider(), 2f, 0f, 0f, false, PositionProximityActivityAssessment.AggregationType.Min).WithPath(ActivityAssessmentTargetPositionProviders.ClosestKnownEnemyPositionProvider(), 1f, 1f, 0.75f, true).WithMaximumMovement(0.6f)
                .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsZero()).WithPrecondition(AIAgentStateValueDefinitions.KnownEnemyInRangeForMelee.IsZero())
                .WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Walking combat reposition for armed Basic, Buffer and Flanker agents while
        /// KnownTeamEnemyCount is above 0, at cost 500. It is the fallback of
        /// BattleAdvanceWithCover, BattleMoveWithCover, RunToClosestLKP and RunToAlliesPosition, so
        /// it must stay above all four. Six Flanker overrides (0.5, 2, 3, 0, 0.3, 0.4) each sit
        /// right after one assessment call. Its BetterCellReachable | 0f effect concerns the same
        /// value its dynamic precondition requires to be above 0.
        /// </summary>
        internal static readonly AIAgentActionDefinition BattleLimpWithCover = new AIAgentActionDefinitionBuilder().WithName("BattleLimpWithCover").WithStaticCost(500).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Buffer, AIAgentRoles.Flanker)
            .WithEffect(AIAgentStateValueDefinitions.CoverAndWeaponRangeFactor | 1f).WithEffect(AIAgentStateValueDefinitions.BetterCellReachable | 0f)
            .BeginAssessments()
                .WithCoverAgainstEnemies().WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.5f).WithFlankingAngle().WithRoleOverrideModifier(AIAgentRoles.Flanker, 2f)
                .WithOptimalDistanceToEnemies().WithRoleOverrideModifier(AIAgentRoles.Flanker, 3f).WithMinimumDistanceToAllies().WithOptimalDistanceToAllSquadMembers()
                .WithRoleOverrideModifier(AIAgentRoles.Flanker, 0f).WithEnemyPeak1Visiblity().WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.3f).WithMoveAndShootMovement(1f, false)
                .WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.4f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
                .WithDynamicPrecondition(AIAgentStateValueDefinitions.BetterCellReachable > 0f).WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsOne()).WithPrecondition(AIAgentStateValueDefinitions.KnownTeamEnemyCount > 0f)
                .WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Sprinting approach for unarmed agents, cost 200. Besides the preconditions it shares
        /// with BattleLimpMelee, it requires CannotRun to be zero. It adds
        /// WithOptimalDistanceToAllSquadMembers(0f) followed by a BlissZombie override of 0.5f, the
        /// same pair used in RunAroundLookingForEnemies and IdleRandomMovement. It names no
        /// fallback.
        /// </summary>
        internal static readonly AIAgentActionDefinition BattleAdvanceMelee = new AIAgentActionDefinitionBuilder().WithName("BattleAdvanceMelee").WithStaticCost(200).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.Buffer, AIAgentRoles.BlissZombie)
            .WithEffect(AIAgentStateValueDefinitions.KnownEnemyInRangeForMelee | 1f)
            .BeginAssessments().WithProximity(ActivityAssessmentTargetPositionProviders.KnownEnemiesPositionProvider(), 2f, 0f, 0f, false, PositionProximityActivityAssessment.AggregationType.Min).WithPath(ActivityAssessmentTargetPositionProviders.ClosestKnownEnemyPositionProvider(), 1f, 1f, 0.75f, true).WithMaximumMovement(0.6f)
                .WithOptimalDistanceToAllSquadMembers(0f).WithRoleOverrideModifier(AIAgentRoles.BlissZombie, 0.5f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsZero())
                .WithPrecondition(AIAgentStateValueDefinitions.KnownEnemyInRangeForMelee.IsZero()).WithPrecondition(AIAgentStateValueDefinitions.CannotRun.IsZero())
                .WithActionTag(AgentActionTags.Movement_Sprinting).Build();
    
        /// <summary>
        /// Armed sprint used when the agent privately sees no enemy but the team knows of one:
        /// VisiblePrivateEnemyCount below 1 and KnownTeamEnemyCount above 0, at cost 300. For
        /// whole-number counts this is the complement of BattleMoveWithCover, which needs
        /// VisiblePrivateEnemyCount above 0: with a count of 0 only this action qualifies, and with
        /// 2 only BattleMoveWithCover does. It carries two Buffer overrides, 0f after the minimum
        /// ally distance and 2f right after the Flanker 0f that follows the squad-distance
        /// assessment.
        /// </summary>
        internal static readonly AIAgentActionDefinition BattleAdvanceWithCover = new AIAgentActionDefinitionBuilder().WithName("BattleAdvanceWithCover").WithStaticCost(300).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.Buffer)
            .WithEffect(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.CoverAndWeaponRangeFactor | 1f).WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f)
            .WithEffect(AIAgentStateValueDefinitions.OptimalWeaponRangeFactor | 1f)
            .BeginAssessments()
                .WithCoverAgainstEnemies().WithRoleOverrideModifier(AIAgentRoles.Flanker, 1f).WithFlankingAngle().WithRoleOverrideModifier(AIAgentRoles.Flanker, 2f).WithOptimalDistanceToEnemies(3f, 8f, 0.5f).WithRoleOverrideModifier(AIAgentRoles.Flanker, 4f)
                .WithMinimumDistanceToAllies().WithRoleOverrideModifier(AIAgentRoles.Buffer, 0f).WithOptimalDistanceToAllSquadMembers(0.5f, 5).WithRoleOverrideModifier(AIAgentRoles.Flanker, 0f).WithRoleOverrideModifier(AIAgentRoles.Buffer, 2f).WithEnemyVisiblity().WithEnemyPeak1Visiblity(2f)
                .WithRoleOverrideModifier(AIAgentRoles.Flanker, 4f).WithMoveAndShootMovement(0.5f, true, 0.1f).WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.1f).WithInAreaOfInterest(0.5f).WithHazardAvoidance()
                .BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsOne())
                .WithPrecondition(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount < 1f).WithPrecondition(AIAgentStateValueDefinitions.KnownTeamEnemyCount > 0f).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(BattleLimpWithCover).Build();
    
        /// <summary>
        /// Armed sprint reposition while the agent privately sees at least one enemy, at cost 100,
        /// the lowest of the three cover-based battle moves (100, 300, 500). Besides the shared
        /// cover, flanking, distance and visibility assessments, it adds WithMaximumAlliesInRange
        /// with a Buffer override of 1f. It has no KnownTeamEnemyCount precondition, unlike
        /// BattleAdvanceWithCover and BattleLimpWithCover. Its dynamic BetterCellReachable
        /// precondition is paired with a BetterCellReachable | 0f effect.
        /// </summary>
        internal static readonly AIAgentActionDefinition BattleMoveWithCover = new AIAgentActionDefinitionBuilder().WithName("BattleMoveWithCover").WithStaticCost(100).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Buffer, AIAgentRoles.Flanker)
            .WithEffect(AIAgentStateValueDefinitions.CoverAndWeaponRangeFactor | 1f).WithEffect(AIAgentStateValueDefinitions.BetterCellReachable | 0f).WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f)
            .WithEffect(AIAgentStateValueDefinitions.OptimalWeaponRangeFactor | 1f)
            .BeginAssessments()
                .WithCoverAgainstEnemies().WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.5f).WithFlankingAngle().WithRoleOverrideModifier(AIAgentRoles.Flanker, 2f)
                .WithOptimalDistanceToEnemies().WithRoleOverrideModifier(AIAgentRoles.Flanker, 3f).WithMinimumDistanceToAllies().WithRoleOverrideModifier(AIAgentRoles.Buffer, 0f)
                .WithOptimalDistanceToAllSquadMembers(1f, 5).WithRoleOverrideModifier(AIAgentRoles.Flanker, 0f).WithMaximumAlliesInRange().WithRoleOverrideModifier(AIAgentRoles.Buffer, 1f).WithEnemyPeak1Visiblity()
                .WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.3f).WithMoveAndShootMovement(1f, true, 0.2f).WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.4f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
                .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithDynamicPrecondition(AIAgentStateValueDefinitions.BetterCellReachable > 0f).WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsOne())
                .WithPrecondition(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount > 0f).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(BattleLimpWithCover).Build();
    
        /// <summary>
        /// Walking search for Basic, Flanker and BlissZombie at AwarenessState below 1, at cost
        /// 700, the highest static cost in the class. Its three effects use | 1f on the known-team,
        /// visible-team and visible-private enemy counts. The last-known-position provider is built
        /// with argument 20, separately for proximity and path. The cover assessment is weighted
        /// 0.5 with a BlissZombie override of 0. It is RunAroundLookingForEnemies' fallback and
        /// must stay above it.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkAroundLookingForATarget = new AIAgentActionDefinitionBuilder().WithName("WalkAroundLookingForATarget").WithStaticCost(700).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.BlissZombie)
            .WithEffect(AIAgentStateValueDefinitions.KnownTeamEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.VisibleTeamEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount | 1f)
            .BeginAssessments().WithInAreaOfInterest().WithRandomSelectionMovement(0.7f).WithProximity(ActivityAssessmentTargetPositionProviders.ClosestLastKnownPositionProvider(20)).WithPath(ActivityAssessmentTargetPositionProviders.ClosestLastKnownPositionProvider(20), 0.8f, 1f, 0.75f, true)
                .WithCoverAgainstEnemies(0.5f).WithRoleOverrideModifier(AIAgentRoles.BlissZombie, 0f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
                .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState < 1f).WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Sprinting search at AwarenessState 1 when VisibleTeamEnemyCount is below 1 and
        /// InvisibleLastKnownPositionTeamEnemyCount is 0. When that count is above 0,
        /// RunToClosestLKP qualifies instead, so at awareness 1 the two split on it. Its proximity
        /// targets CheatClosestEnemyProvider with Average aggregation, while its path follows the
        /// closest last known position. It costs 300 against the walking search's 700.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunAroundLookingForEnemies = new AIAgentActionDefinitionBuilder().WithName("RunAroundLookingForEnemies").WithStaticCost(300)
            .WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.BlissZombie).WithEffect(AIAgentStateValueDefinitions.KnownTeamEnemyCount | 1f)
            .WithEffect(AIAgentStateValueDefinitions.VisibleTeamEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount | 1f).BeginAssessments()
            .WithInAreaOfInterest(1.5f).WithProximity(ActivityAssessmentTargetPositionProviders.CheatClosestEnemyProvider, 1f, 0f, 0f, false, PositionProximityActivityAssessment.AggregationType.Average).WithRandomSelectionMovement(0.7f, 0.8f, 0.1f)
            .WithCoverAgainstEnemies(0.5f).WithRoleOverrideModifier(AIAgentRoles.BlissZombie, 0f).WithPath(ActivityAssessmentTargetPositionProviders.ClosestLastKnownPositionProvider(20), 0.8f, 1f, 0.75f, true)
            .WithOptimalDistanceToAllSquadMembers(0f).WithRoleOverrideModifier(AIAgentRoles.BlissZombie, 0.5f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne()).WithPrecondition((AIAgentStateValueDefinitions.InvisibleLastKnownPositionTeamEnemyCount == 0f))
            .WithPrecondition(AIAgentStateValueDefinitions.VisibleTeamEnemyCount < 1f).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkAroundLookingForATarget).Build();
    
        /// <summary>
        /// Sprint for Basic and Flanker at AwarenessState 1 while
        /// InvisibleLastKnownPositionTeamEnemyCount is above 0, at cost 200, listing
        /// InRangeToClearClosestLKP | 1f. Its provider takes int.MaxValue where the search actions
        /// pass 20, and is built once for proximity and once for the path.
        /// WithOptimalDistanceToEnemies takes four arguments here (1.5f, 8f, 0.9f, 1f), followed by
        /// a Flanker override of 0.8f. Its fallback is BattleLimpWithCover.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToClosestLKP = new AIAgentActionDefinitionBuilder().WithName("RunToClosestLKP").WithStaticCost(200).WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker)
            .WithEffect(AIAgentStateValueDefinitions.InRangeToClearClosestLKP | 1f)
            .BeginAssessments().WithInAreaOfInterest(0.5f).WithProximity(ActivityAssessmentTargetPositionProviders.ClosestLastKnownPositionProvider(int.MaxValue)).WithPath(ActivityAssessmentTargetPositionProviders.ClosestLastKnownPositionProvider(int.MaxValue), 2f, 1f, 0.75f, true, true)
                .WithCoverAgainstEnemies(0.9f).WithOptimalDistanceToEnemies(1.5f, 8f, 0.9f, 1f).WithRoleOverrideModifier(AIAgentRoles.Flanker, 0.8f).WithHazardAvoidance()
                .BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne())
                .WithPrecondition(AIAgentStateValueDefinitions.InvisibleLastKnownPositionTeamEnemyCount > 0f).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(BattleLimpWithCover).Build();


        /// <summary>
        /// Civilian walk to the assigned guard point, used only when AwarenessState equals 2 and
        /// GuardPointIsSet is one. Its cost, effect, assessments and path arguments match
        /// WalkToGuardPoint's exactly; only the role pool and the awareness precondition differ.
        /// Because WalkToGuardPoint is open to all roles with no awareness check, a civilian at
        /// awareness 2 with a guard point meets the preconditions of both.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToPacifiedGuardPoint = new AIAgentActionDefinitionBuilder().WithName("WalkToPacifiedGuardPoint").WithStaticCost(500).WithRolePools(AIAgentRoles.Civilian)
            .WithEffect(AIAgentStateValueDefinitions.GuardPointDistance | 0f).BeginAssessments().WithCloseToGuardPoint().WithPath(ActivityAssessmentTargetPositionProviders.AssignedGuardPointProvider, 1f, 1.5f, 0.75f, false, true)
                .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.GuardPointIsSet.IsOne())
                .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState == 2f).WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Walks to the assigned guard point for every role whenever GuardPointIsSet is one, with
        /// no awareness restriction. It is the fallback of both RepositionToDefendArea and
        /// RunToGuardPoint, so it must stay above them. Its GuardPointDistance | 0f effect is the
        /// same one that RunToGuardPoint and WalkToPacifiedGuardPoint list.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToGuardPoint = new AIAgentActionDefinitionBuilder().WithName("WalkToGuardPoint").WithStaticCost(500).WithRolePoolAll()
            .WithEffect(AIAgentStateValueDefinitions.GuardPointDistance | 0f).BeginAssessments().WithCloseToGuardPoint().WithPath(ActivityAssessmentTargetPositionProviders.AssignedGuardPointProvider, 1f, 1.5f, 0.75f, false, true)
                .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.GuardPointIsSet.IsOne())
                .WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Defender-only sprint, cost 100, that requires a weapon. Unlike the guard-point moves, it
        /// has no GuardPointIsSet precondition, although its first assessment is
        /// WithCloseToGuardPoint(1f, 0f, 0.5f). It lists CoverAndWeaponRangeFactor and
        /// OptimalCoverFactor with | 1f, and adds WithMinimumDistanceToCurrentPosition(3f, 4).
        /// </summary>
        internal static readonly AIAgentActionDefinition RepositionToDefendArea = new AIAgentActionDefinitionBuilder().WithName("RepositionToDefendArea").WithStaticCost(100).WithRolePool(AIAgentRoles.Defender)
            .WithEffect(AIAgentStateValueDefinitions.CoverAndWeaponRangeFactor | 1f).WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f).BeginAssessments()
            .WithCloseToGuardPoint(1f, 0f, 0.5f).WithInAreaOfInterest().WithCoverAgainstEnemies().WithMinimumDistanceToAllies(0.2f).WithEnemyPeak1Visiblity().WithHazardAvoidance()
            .WithMinimumDistanceToCurrentPosition(3f, 4).BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
            .WithPrecondition(AIAgentStateValueDefinitions.WeaponEquipped.IsOne()).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkToGuardPoint).Build();
    
        /// <summary>
        /// Sprints to the guard point for Basic, Flanker, Buffer and Defender once AwarenessState
        /// is at least 1, at cost 200 against the walks' 500. Its path passes true as the sprint
        /// argument where both walks pass false. It adds WithMinimumDistanceToCurrentPosition(1f,
        /// 4), which neither guard-point walk has.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToGuardPoint = new AIAgentActionDefinitionBuilder().WithName("RunToGuardPoint").WithStaticCost(200)
            .WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Flanker, AIAgentRoles.Buffer, AIAgentRoles.Defender).WithEffect(AIAgentStateValueDefinitions.GuardPointDistance | 0f).BeginAssessments()
            .WithCloseToGuardPoint().WithPath(ActivityAssessmentTargetPositionProviders.AssignedGuardPointProvider, 1f, 1.5f, 0.75f, true, true)
            .WithMinimumDistanceToCurrentPosition(1f, 4).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.GuardPointIsSet.IsOne()).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 1f)
            .WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(WalkToGuardPoint).Build();
    
        /// <summary>
        /// Walking patrol step for Basic, Buffer, Defender and Civilian, requiring PatrolRouteSet
        /// and AwarenessState below 1. RunToPatrolPoint requires AwarenessState exactly 1, so the
        /// pair covers awareness below 1 and equal to 1, and at 2 neither applies. Both cost 500.
        /// </summary>
        internal static readonly AIAgentActionDefinition WalkToPatrolPoint = new AIAgentActionDefinitionBuilder().WithName("WalkToPatrolPoint").WithStaticCost(500)
            .WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Buffer, AIAgentRoles.Defender, AIAgentRoles.Civilian).WithEffect(AIAgentStateValueDefinitions.PatrolPointDistance | 0f).BeginAssessments()
            .WithProximity(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider, 1f, 0f, 1f).WithPath(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider, 1f, 1f, 0.75f, false, true)
                .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.PatrolRouteSet.IsOne())
                .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState < 1f).WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Sprinting patrol step with the same roles, cost and effect as WalkToPatrolPoint. Its
        /// proximity call passes only the provider, where the walk passes (1f, 0f, 1f). It declares
        /// no fallback.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToPatrolPoint = new AIAgentActionDefinitionBuilder().WithName("RunToPatrolPoint").WithStaticCost(500)
            .WithRolePools(AIAgentRoles.Basic, AIAgentRoles.Buffer, AIAgentRoles.Defender, AIAgentRoles.Civilian).WithEffect(AIAgentStateValueDefinitions.PatrolPointDistance | 0f)
            .BeginAssessments().WithProximity(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider).WithPath(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider, 1f, 1f, 0.75f, true, true)
                .WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f)
                .WithPrecondition(AIAgentStateValueDefinitions.PatrolRouteSet.IsOne()).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne()).WithActionTag(AgentActionTags.Movement_Sprinting).Build();
    
        /// <summary>
        /// Random wander open to all roles, with only the StanceProne precondition, at cost 500;
        /// its effects set MovementActionPoints and StandardActionPoints to 0. Right after the
        /// random selection it uses WithRoleValueModifier, not WithRoleOverrideModifier, for Basic
        /// and Civilian, both at 1f. It also adds WithNotConcealedPosition,
        /// WithPreferForwardMovement(0.2f), area of interest weighted 4, and proximity and path
        /// toward the active patrol point.
        /// </summary>
        internal static readonly AIAgentActionDefinition IdleRandomMovement = new AIAgentActionDefinitionBuilder().WithName("IdleRandomMovement").WithStaticCost(500).WithRolePoolAll()
            .WithEffect(AIAgentStateValueDefinitions.MovementActionPoints.SetTo(0f)).WithEffect(AIAgentStateValueDefinitions.StandardActionPoints.SetTo(0f)).BeginAssessments()
            .WithRandomSelectionMovement().WithRoleValueModifier(AIAgentRoles.Basic, 1f).WithRoleValueModifier(AIAgentRoles.Civilian, 1f).WithNotConcealedPosition().WithPreferForwardMovement(0.2f)
            .WithInAreaOfInterest(4f).WithProximity(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider, 1f, 0f, 1f).WithPath(ActivityAssessmentTargetPositionProviders.ActivePatrolPointProvider, 0.5f)
            .WithOptimalDistanceToAllSquadMembers(0f).WithRoleOverrideModifier(AIAgentRoles.BlissZombie, 0.5f).WithHazardAvoidance().BuildReachablePositionsActivityAssessmentAdapter(false)
            .WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithActionTag(AgentActionTags.Movement_Walking).Build();
    
        /// <summary>
        /// Buffer-only sprint, cost 50, allowed at AwarenessState 1 with AliveAllies at least 1 and
        /// AllyBuffRangeImprovement above 0. One of its six effects is AllyBuffRangeImprovement |
        /// 0f, on the same value the precondition requires above 0. WithMaximumAlliesInRange passes
        /// 2.1f and 6 with excludeNonBuffable true. The fallback BattleLimpWithCover includes
        /// Buffer in its roles, but it needs a weapon and KnownTeamEnemyCount above 0.
        /// </summary>
        internal static readonly AIAgentActionDefinition RunToAlliesPosition = new AIAgentActionDefinitionBuilder().WithName("RunToAlliesPosition").WithStaticCost(50).WithRolePools(AIAgentRoles.Buffer)
            .WithEffect(AIAgentStateValueDefinitions.AlliesInBuffRange | 2f).WithEffect(AIAgentStateValueDefinitions.OptimalCoverFactor | 1f).WithEffect(AIAgentStateValueDefinitions.AllyBuffRangeImprovement | 0f)
            .WithEffect(AIAgentStateValueDefinitions.KnownTeamEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.VisibleTeamEnemyCount | 1f).WithEffect(AIAgentStateValueDefinitions.VisiblePrivateEnemyCount | 1f)
            .BeginAssessments().WithInAreaOfInterest(0.5f).WithCoverAgainstEnemies(0.5f).WithMaximumAlliesInRange(2.1f, 6, excludeNonBuffable: true).WithOptimalDistanceToAllSquadMembers(0.25f, 5).WithAllyVisiblity().WithHazardAvoidance()
            .BuildReachablePositionsActivityAssessmentAdapter(true, includeOwnPosition: true).WithPrecondition(AIAgentStateValueDefinitions.StanceProne == 0f).WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne())
            .WithPrecondition(AIAgentStateValueDefinitions.AliveAllies >= 1f).WithPrecondition(AIAgentStateValueDefinitions.AllyBuffRangeImprovement > 0f).WithActionTag(AgentActionTags.Movement_Sprinting).WithFallback(BattleLimpWithCover).Build();
    }
}
