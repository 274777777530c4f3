/*
 * Collects weighted scoring assessments through a fluent chain, then attaches them to a cell-based
 * or targeted assessment adapter that it hands to an action definition builder. Each With... call
 * creates one assessment with its weight and mandatory flag and stores it by its runtime type, so
 * a later assessment of the same type replaces an earlier one. Role and command-type modifier
 * calls attach to whichever assessment was added most recently, so they must follow the With...
 * call they refine. A Build... call orders the stored assessments mandatory-first, appends them to
 * a new adapter, registers that adapter with the action definition builder, and returns that
 * builder so its own chain can continue.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.CommandTypeModifiers;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    /// <summary>
    /// With... and modifier methods return this builder for chaining, while Build... methods return
    /// the owning AIAgentActionDefinitionBuilder and so end the assessment part of the chain.
    /// </summary>
    public class ActivityAssessmentAdapterBuilder
    {
        /// <summary>
        /// Receives the finished adapter and is returned from every Build... method. It is null
        /// when the parameterless constructor was used, and BuildActivityAssessmentAdapter uses it
        /// without a check.
        /// </summary>
        readonly AIAgentActionDefinitionBuilder mAIAgentActionDefinitionBuilder;
        /// <summary>
        /// Keyed by each assessment's runtime type, so at most one assessment per concrete class
        /// reaches the adapter. Re-adding a type overwrites the earlier instance, and any modifiers
        /// attached to that instance go with it.
        /// </summary>
        readonly Dictionary<Type, IActivityAssessment> mActivityAssessments = new Dictionary<Type, IActivityAssessment>();

        /// <summary>
        /// Target of the role and command-type modifier methods. A Build... call does not clear it,
        /// and it always points at the newest instance, even when that instance replaced an older
        /// one of the same type.
        /// </summary>
        AnActivityAssessment mLastAddedAssessment;

        /// <summary>
        /// Leaves the action definition builder null, so this instance can gather assessments, but
        /// any Build... call on it dereferences null.
        /// </summary>
        public ActivityAssessmentAdapterBuilder()
        {
            mAIAgentActionDefinitionBuilder = null;
        }

        /// <summary>
        /// The given builder receives each built adapter and is handed back, so the caller can keep
        /// configuring the action after the assessments.
        /// </summary>
        public ActivityAssessmentAdapterBuilder(AIAgentActionDefinitionBuilder aiAgentActionDefinitionBuilder)
        {
            mAIAgentActionDefinitionBuilder = aiAgentActionDefinitionBuilder;
        }

        /// <summary>
        /// Comparison for List.Sort that puts mandatory assessments before optional ones and treats
        /// two of the same kind as equal. Example: x optional and y mandatory returns 1, so x moves
        /// after y; x mandatory and y optional returns -1; two mandatory or two optional return 0.
        /// </summary>
        int SortByMandatory(IActivityAssessment x, IActivityAssessment y)
        {
            if (!x.Mandatory && y.Mandatory)
            {
                return 1;
            }
            if (x.Mandatory && !y.Mandatory)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Snapshots the stored assessments into a new list and sorts them mandatory-first. Neither
        /// Dictionary enumeration nor List.Sort, which is not stable, guarantees an order, so the
        /// order within each group is not tied to the order of the With... calls.
        /// </summary>
        List<IActivityAssessment> BuildList()
        {
            var list = mActivityAssessments.Select(m => m.Value).ToList();
            list.Sort(SortByMandatory);

            return list;
        }

        /// <summary>
        /// Cell-based adapter whose candidate cells come from the ReachablePositions helper. The
        /// sprint and includeOwnPosition flags go to the helper, but only the fixed label
        /// ReachablePositions is used.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildReachablePositionsActivityAssessmentAdapter(bool sprint, bool includeOwnPosition = false)
        {
            var activityActionAssessment = new CellBasedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.ReachablePositions(sprint, includeOwnPosition), "ReachablePositions");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// The label encodes the options so that differently configured adapters can be told apart.
        /// Example: range 5, ignoreLoS false and ignoreOwnPosition true gives
        /// "RangePositions(5)W/LoS". An ignored check adds an empty suffix, and ignoreOwnPosition
        /// false adds "W/OwnPos".
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildRangedPositionsActivityAssessmentAdapter(int range, bool ignoreLoS = true, bool ignoreOwnPosition = true)
        {
            var loS = ignoreLoS ? "" : "W/LoS";
            var ownPos = ignoreOwnPosition ? "" : "W/OwnPos";
            var activityActionAssessment = new CellBasedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.RangedPositions(range, ignoreLoS, ignoreOwnPosition),
                $"RangePositions({range}){loS}{ownPos}");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// With the defaults the label is WeaponRangePositionsW/LoS followed by the target height.
        /// String interpolation formats the float with the current culture, so the default may
        /// appear as 0.6 or 0,6 in the label depending on the machine.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildWeaponRangePositionsActivityAssessmentAdapter(
            bool ignoreLoS = false, bool ignoreOwnPosition = true, float targetHeight = 0.6f)
        {
            var loS = ignoreLoS ? "" : "W/LoS";
            var ownPos = ignoreOwnPosition ? "" : "W/OwnPos";
            var activityActionAssessment = new CellBasedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.WeaponRangePositions(ignoreLoS, ignoreOwnPosition, targetHeight),
                $"WeaponRangePositions{loS}{ownPos}{targetHeight}");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Same suffix rule as the other ranged builders. With both defaults true, neither suffix
        /// is added and the label is just FullSightRangePositions.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildFullSightRangePositionsActivityAssessmentAdapter(
            bool ignoreLoS = true, bool ignoreOwnPosition = true)
        {
            var loS = ignoreLoS ? "" : "W/LoS";
            var ownPos = ignoreOwnPosition ? "" : "W/OwnPos";
            var activityActionAssessment = new CellBasedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.FullSightRangePositions(ignoreLoS, ignoreOwnPosition),
                $"FullSightRangePositions{loS}{ownPos}");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Candidate cells come from PartialSightRangePositions. The ignoreLoS and
        /// ignoreOwnPosition flags are passed to the helper and also add the same suffixes as in
        /// the other ranged builders.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildPartialSightRangePositionsActivityAssessmentAdapter(bool ignoreLoS = true, bool ignoreOwnPosition = true)
        {
            var loS = ignoreLoS ? "" : "W/LoS";
            var ownPos = ignoreOwnPosition ? "" : "W/OwnPos";
            var activityActionAssessment = new CellBasedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.PartialSightRangePositions(ignoreLoS, ignoreOwnPosition),
                $"FullSightRangePositions{loS}{ownPos}");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Targeted rather than cell-based: candidates come from the TeamVisibleEnemies target
        /// provider instead of a set of positions. The same stored assessments are appended as for
        /// the cell-based builders.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildTeamVisibleEnemyActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.TeamVisibleEnemies, "TeamVisibleEnemies");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Same construction as the team variant, but the provider and label are
        /// PrivateVisibleEnemies.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildPrivateVisibleEnemyActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.PrivateVisibleEnemies, "PrivateVisibleEnemies");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Uses the PrivateVisibleAllies provider and label.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildVisibleFriendActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.PrivateVisibleAllies, "PrivateVisibleAllies");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Provider and label are both PrivateVisibleAnyoneReachable.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildPrivateVisibleAnyoneReachableActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.PrivateVisibleAnyoneReachable, "PrivateVisibleAnyoneReachable");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Targeted adapter over the SelfSelection provider, labelled SelfSelection.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildSelfSelectionActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.SelfSelection, "SelfSelection");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// The adapter's label is ClosestAuthority, not the provider member's name Authority, so
        /// the label is the name to search for.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildAuthorityActivityAssessmentAdapter()
        {
            var activityActionAssessment = new TargetedActivityAssessmentAdapter(
                ActivityAssessmentAdapterHelper.Authority, "ClosestAuthority");
            return BuildActivityAssessmentAdapter(activityActionAssessment);
        }

        /// <summary>
        /// Common end point for every Build... helper, and public for callers that construct their
        /// own adapter subclass.
        /// </summary>
        public AIAgentActionDefinitionBuilder BuildActivityAssessmentAdapter(AnActivityAssessmentAdapter activityAssessmentAdapter)
        {
            // Appends to whatever the adapter already holds. The dictionary is not cleared
            // afterwards, so a second Build... call on the same builder gives the same assessment
            // instances to another adapter.
            activityAssessmentAdapter.ActivityAssessments.AddRange(BuildList());
            // Registers the adapter before returning. The Build... helpers keep no other reference
            // to the adapter they create.
            mAIAgentActionDefinitionBuilder.WithAssessmentAdapter(activityAssessmentAdapter);
            return mAIAgentActionDefinitionBuilder;
        }

        /// <summary>
        /// Weight defaults to 1 and the assessment is optional. Passing mandatory true moves it
        /// into the front group of the built list.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithHazardAvoidance(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new HazardAvoidanceActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory
            });

            return this;
        }

        /// <summary>
        /// OptimalDistance defaults to 8 and is copied unchanged next to weight and mandatory.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithEnemyAvoidance(float weight = 1f, bool mandatory = false, float optimalDistance = 8)
        {
            AddAssessment(new EnemyAvoidanceActivityAssessment { Weight = weight, Mandatory = mandatory, OptimalDistance = optimalDistance });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithCoverAgainstEnemies(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new CoverAgainstEnemiesActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        /// <summary>
        /// Unlike WithCoverAgainstEnemies, weight has no default here and must be supplied.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithCoverAgainstEnemiesAndNeutrals(float weight, bool mandatory = false)
        {
            AddAssessment(new CoverAgainstEnemiesAndNeutralsActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithCoverAgainstClosestEnemyOrNeutral(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new CoverAgainstClosestEnemyOrNeutralActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        /// <summary>
        /// Weight is required. This is a separate assessment type from the cover ones, so both can
        /// be present in one adapter.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithNoCoverAgainstEnemies(float weight, bool mandatory = false)
        {
            AddAssessment(new NoCoverAgainstEnemiesActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithAvoidGettingFlanked(float weight, bool mandatory = false)
        {
            AddAssessment(new AvoidGettingFlankedActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithFlanking(float weight, bool mandatory = false)
        {
            AddAssessment(new FlankingActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithFlankingAngle(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new FlankingAngleActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        /// <summary>
        /// All five settings go onto one OptimalDistanceEnemiesActivityAssessment. Mandatory comes
        /// last, so a positional caller must supply the four floats before it. Both range
        /// multipliers default to 1.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithOptimalDistanceToEnemies(float weight = 1f, float optimalDistance = 8f, float closeRangeMultiplier = 1f, float farRangeMultiplier = 1f, bool mandatory = false)
        {
            AddAssessment(new OptimalDistanceEnemiesActivityAssessment
            {
                Weight = weight, Mandatory = mandatory, OptimalDistance = optimalDistance,
                CloseRangeMultiplier = closeRangeMultiplier,
                FarRangeMultiplier = farRangeMultiplier
            });
            return this;
        }

        /// <summary>
        /// minimumDistance is an int with default 2, while the enemy-distance methods take floats.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithMinimumDistanceToAllies(float weight = 1f, int minimumDistance = 2, bool mandatory = false)
        {
            AddAssessment(new MinimumDistanceAllyActivityAssessment { Weight = weight, Mandatory = mandatory, MinimumDistance = minimumDistance });
            return this;
        }

        /// <summary>
        /// Weight and minimumDistance are required here, unlike the ally variant above.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithMinimumDistanceToCurrentPosition(float weight, int minimumDistance, bool mandatory = false)
        {
            AddAssessment(new MinimumDistanceToCurrentPositionAssessment { Weight = weight, Mandatory = mandatory, MinimumDistance = minimumDistance });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithMinimumDistanceToOtherSquads(float weight, int minumumDistance, bool mandatory = false)
        {
            // The parameter minumumDistance is assigned to MinimumDistance on
            // MinumumDistanceOtherSquadsActivityAssessment.
            AddAssessment(new MinumumDistanceOtherSquadsActivityAssessment { Weight = weight, Mandatory = mandatory, MinimumDistance = minumumDistance });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithMaximumAlliesInRange(float weight = 1f, int optimalRange = 6, bool excludeNonBuffable = false, bool mandatory = false)
        {
            // optimalRange defaults to 6 and excludeNonBuffable to false. Both are copied as
            // given.
            AddAssessment(new MaximumAlliesInRangeActivityAssessment
            {
                Weight = weight, Mandatory = mandatory, OptimalRange = optimalRange, ExcludeNonBuffable = excludeNonBuffable
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithOptimalDistanceToSquadLeader(float weight, int optimalDistance, bool mandatory = false)
        {
            // The squad-leader, squad-members and all-squad-members variants create three
            // different assessment types, so all three can exist together. Calling the same
            // variant twice keeps only the last call's values.
            AddAssessment(new OptimalDistanceSquadLeaderActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory,
                OptimalDistance = optimalDistance
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithOptimalDistanceToSquadMembersExcludingSquadLeader(float weight, int optimalDistance, bool mandatory = false)
        {
            AddAssessment(new OptimalDistanceSquadMembersActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory,
                OptimalDistance = optimalDistance
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithOptimalDistanceToAllSquadMembers(float weight = 1f, int optimalDistance = 5, bool mandatory = false)
        {
            AddAssessment(new OptimalDistanceAllSquadMembersActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory,
                OptimalDistance = optimalDistance
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithSafetyDistanceToNeutralAndEnemy(float weight = 1f, int enemySafetyDistance = 14, int neutralSafetyDistance = 14, bool mandatory = false)
        {
            // Enemy and neutral safety distances both default to 14 and are set independently.
            AddAssessment(new SafetyDistanceToEnemyAndNeutralActivityAssessment
            {
                Weight = weight, Mandatory = mandatory, EnemySafetyDistance = enemySafetyDistance, NeutralSafetyDistance = neutralSafetyDistance
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithInAreaOfInterest(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new InAreaOfInterestActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithAllyVisiblity(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new AllyVisiblityActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithEnemyVisiblity(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new EnemyVisiblityActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithEnemyPeak1Visiblity(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new EnemyPeak1VisiblityActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        /// <summary>
        /// Weight is required, and the remaining settings are only weight and mandatory.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithIsThreat(float weight, bool mandatory = false)
        {
            AddAssessment(new IsThreatActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory
            });

            return this;
        }

        public ActivityAssessmentAdapterBuilder WithIsPreferredTarget(float weight, bool mandatory = false)
        {
            AddAssessment(new IsPreferredTargetActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory
            });

            return this;
        }

        public ActivityAssessmentAdapterBuilder WithBurstSkill(float weight, bool mandatory = false)
        {
            AddAssessment(new IsBurstSkillActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory
            });

            return this;
        }

        public ActivityAssessmentAdapterBuilder WithChanceToHit(float weight, bool mandatory = false)
        {
            AddAssessment(new ChanceToHitActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory
            });

            return this;
        }

        /// <summary>
        /// Adds an ActionCostBasedActivityAssessment with the given weight. No other options are
        /// passed.
        /// </summary>
        public ActivityAssessmentAdapterBuilder WithActionCost(float weight, bool mandatory = false)
        {
            AddAssessment(new ActionCostBasedActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithOnlyOwnPosition(float weight, bool mandatory = false)
        {
            AddAssessment(new OnlyOwnPositionActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithSmokeScreenPosition(float weight, int throwRange, int threatRange, bool mandatory = false)
        {
            // Both throwRange and threatRange are required ints and are copied unchanged onto
            // SmokeSreenPositionActivityAssessment.
            AddAssessment(new SmokeSreenPositionActivityAssessment { Weight = weight, Mandatory = mandatory, ThrowRange = throwRange, ThreatRange = threatRange });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithTargetHasEquippedWeapon(float weight, bool mandatory = false)
        {
            // The assessment type TargetHasEquippedWeapon has no ActivityAssessment suffix, unlike
            // the others, but is added the same way.
            AddAssessment(new TargetHasEquippedWeapon { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithRandomSelection(float weight, bool mandatory = false)
        {
            AddAssessment(new RandomSelectionActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithPreferForwardMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new PreferForwardMovementAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithPreferStraightForwardMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new PreferStraightForwardMovementAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithGuardPointViewDirectionMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new GuardPointViewDirectionMovementAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithPatrolPointViewDirectionMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new PatrolPointViewDirectionMovementAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithLastSuspiciousPositionViewDirectionMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new LastSuspiciousPositionViewDirectionMovementAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithPath(AnActivityAssessmentTargetPositionProvider targetProvider,
            float weight = 1f, float furthestStepWeight = 1f, float onPathWeight = 0.75f, bool useSprintRange = false, bool exactPosition = false, bool useIncrementalWeights = false,
            bool mandatory = false)
        {
            // targetProvider is required and is stored as the assessment's
            // ActivityAssessmentTargetPositionProvider. furthestStepWeight defaults to 1,
            // onPathWeight to 0.75, and useSprintRange and useIncrementalWeights are copied as
            // given.
            AddAssessment(new PathBasedActivityAssessment
            {
                ActivityAssessmentTargetPositionProvider = targetProvider,
                Weight = weight,
                Mandatory = mandatory,
                FurthestStepWeight = furthestStepWeight,
                OnPathWeight = onPathWeight,
                UseSprintRange = useSprintRange,
                UseIncrementalWeights = useIncrementalWeights
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithRandomSelectionMovement(float weight = 1f, float walkRangeMalus = 0f, float sprintRangeMalus = 0f, bool mandatory = false)
        {
            // walkRangeMalus is stored as InStrollRangeMalus and sprintRangeMalus as
            // InSprintRangeMalus. Both default to 0.
            AddAssessment(new RandomSelectionMovementActivityAssessment { Weight = weight, Mandatory = mandatory, InStrollRangeMalus=walkRangeMalus, InSprintRangeMalus=sprintRangeMalus });
            return this;
        }

        void AddAssessment(AnActivityAssessment anActivityAssessment)
        {
            // Records the newest instance first, so modifier calls that follow reach it. Then it
            // stores the instance under its runtime type. Example: WithFlanking(1) then
            // WithFlanking(2) keeps only the weight-2 instance, and any modifier added between the
            // two calls is lost with the first one.
            mLastAddedAssessment = anActivityAssessment;
            mActivityAssessments[anActivityAssessment.GetType()] = anActivityAssessment;
        }

        public ActivityAssessmentAdapterBuilder WithMoveAndShootMovement(float weight, bool useSprint, float incrementMalus = 0f, bool mandatory = false)
        {
            // useSprint has no default, unlike incrementMalus, which defaults to 0.
            AddAssessment(new MoveAndShootMovementActivityAssessment
            {
                Weight = weight,
                Mandatory = mandatory,
                UseSprint = useSprint,
                IncrementMalus = incrementMalus
            });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithMaximumMovement(float weight, bool mandatory = false)
        {
            AddAssessment(new MaximumRangeMovementActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithConcealedFromEnemies(float weight, bool mandatory = false)
        {
            AddAssessment(new ConcealedFromEnemiesActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithConcealedPosition(float weight, bool mandatory = false)
        {
            AddAssessment(new ConcealedPositionActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithTowardsMapBorder(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new TowardsMapBorderActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithNotConcealedPosition(float weight = 1f, bool mandatory = false)
        {
            AddAssessment(new OpenPositionActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithCloseToGuardPoint(float weight = 1f, float strollRangeMalus = 0f, float sprintRangeMalus = 0f, bool mandatory = false)
        {
            // strollRangeMalus maps to InStrollRangeMalus and sprintRangeMalus to
            // InSprintRangeMalus. Both default to 0.
            AddAssessment(new CloseToGuardPointActivityAssessment { Weight = weight, Mandatory = mandatory, InSprintRangeMalus=sprintRangeMalus, InStrollRangeMalus = strollRangeMalus});
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithProximity(AnActivityAssessmentTargetPositionProvider targetPositionProvider, float weight = 1f, float strollRangeMalus = 0f, float sprintRangeMalus = 0f, bool reverse = false, PositionProximityActivityAssessment.AggregationType aggregationType = PositionProximityActivityAssessment.AggregationType.Average, bool mandatory = false)
        {
            // Aggregation defaults to Average and reverse is copied to Reverse. On this type the
            // stroll malus is stored as InWalkRangeMalus, not the InStrollRangeMalus name used by
            // the other malus-taking assessments.
            AddAssessment(new PositionProximityActivityAssessment { ActivityAssessmentTargetPositionProvider = targetPositionProvider, Weight = weight, Reverse = reverse, Mandatory = mandatory, Aggregation=aggregationType, InWalkRangeMalus = strollRangeMalus, InSprintRangeMalus =sprintRangeMalus });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithMultiTarget(float weight, float suicideJustificationFactor = 3f, float unjustifiedSuicideMalus = 3f, bool mandatory = false)
        {
            // Both suicide factors default to 3 and are stored unchanged.
            AddAssessment(new MultiTargetActivityAssessment { Weight = weight, Mandatory = mandatory, SuicideJustificationFactor = suicideJustificationFactor, UnjustifiedSuicideMalus = unjustifiedSuicideMalus});
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithIsSelfTarget(float weight, bool mandatory = false)
        {
            // Weight is required. The assessment carries only weight and mandatory.
            AddAssessment(new IsSelfActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithAlwaysSucceeds(float weight, bool mandatory = false)
        {
            AddAssessment(new AlwaysSucceedActivityAssessment { Weight = weight, Mandatory = mandatory });
            return this;
        }

        void AddRoleModifierToLastAddedAssessment(IActivityAssessmentRoleModifier anActivityAssessmentRoleModifier)
        {
            // When no assessment has been added yet the modifier is dropped silently, so a
            // modifier call at the start of a chain has no effect and raises no error.
            if (mLastAddedAssessment != null)
            {
                mLastAddedAssessment.AddActivityAssessmentModifier(anActivityAssessmentRoleModifier);
            }
        }

        void AddCommandTypeModifierToLastAddedAssessment(IActivityAssessmentCommandTypeModifier commandTypeModifier)
        {
            // Same null guard as for role modifiers. Both kinds go through the assessment's
            // AddActivityAssessmentModifier.
            if (mLastAddedAssessment != null)
            {
                mLastAddedAssessment.AddActivityAssessmentModifier(commandTypeModifier);
            }
        }

        public ActivityAssessmentAdapterBuilder WithRoleValueModifier(AIAgentRole role, float weightBonus)
        {
            // Applies to the assessment from the latest With... call. Example:
            // .WithFlanking(1).WithRoleValueModifier(role, 0.5f) passes a value modifier for that
            // role to the flanking assessment.
            AddRoleModifierToLastAddedAssessment(new ActivityAssessmentRoleValueModifier(role, weightBonus));
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithRoleFactorModifier(AIAgentRole role, float weightMalus)
        {
            // Builds an ActivityAssessmentRoleFactorModifier from role and weightMalus, with the
            // same last-added rule as the value modifier.
            AddRoleModifierToLastAddedAssessment(new ActivityAssessmentRoleFactorModifier(role, weightMalus));
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithRoleOverrideModifier(AIAgentRole role, float weightOverride)
        {
            // Builds an ActivityAssessmentRoleOverrideModifier from role and weightOverride and
            // attaches it to the latest assessment.
            AddRoleModifierToLastAddedAssessment(new ActivityAssessmentRoleOverrideModifier(role, weightOverride));
            return this;
        }

        public ActivityAssessmentAdapterBuilder WithCommandTypeOverrideModifier(AISquadCommandType type, float weightOverride)
        {
            // Keyed by squad command type rather than role. Like the role modifiers, it attaches
            // only to the most recently added assessment.
            AddCommandTypeModifierToLastAddedAssessment(new ActivityAssessmentCommandTypeOverrideModifier(type, weightOverride));
            return this;
        }
    }
}
