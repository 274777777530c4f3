/*
 * Supplies target positions to activity assessments. A static factory hands out configured
 * providers, and every provider implements one contract: verify that a target exists, then return
 * one position or the full list. The recent-explosion provider does its search inside VerifyTarget
 * and stores the sorted result in the assessment's cache under a fixed key. Its two getters only
 * read that entry back, so VerifyTarget must run first on the same cache. The null provider
 * rejects every target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders {
    /// <summary>
    /// The methods build a fresh provider on each call with the given settings. The static fields
    /// each hold one instance, created when the class is first used and shared by every caller.
    /// </summary>
    public static class ActivityAssessmentTargetPositionProviders {
        public static AnActivityAssessmentTargetPositionProvider KnownEnemiesPositionProvider () {
            return new KnownEnemiesActivityAssessmentTargetPositionProvider ();
        }

        public static AnActivityAssessmentTargetPositionProvider ClosestKnownEnemyPositionProvider () {
            return new ClosestKnownEnemyActivityAssessmentTargetPositionProvider ();
        }

        /// <summary>
        /// maximumAge goes unchanged into the provider's MaximumAge property; the same holds for
        /// the closest-last-known variant.
        /// </summary>
        public static AnActivityAssessmentTargetPositionProvider LastKnownPositionsProvider (int maximumAge) {
            return new LastKnownPositionsActivityAssessmentTargetPositionProvider {
                MaximumAge = maximumAge
            };
        }

        public static AnActivityAssessmentTargetPositionProvider ClosestLastKnownPositionProvider (int maximumAge) {
            return new ClosestLastKnownPositionActivityAssessmentTargetPositionProvider {
                MaximumAge = maximumAge
            };
        }

        /// <summary>
        /// The four point-of-interest factories differ only in provider class; each copies the
        /// filter type and the fallback flag, which is true unless the caller passes false.
        /// </summary>
        public static AnActivityAssessmentTargetPositionProvider AnyPointOfInterest (PointOfInterestType filterType, bool fallbackToFirstFreeAdjacentPosition = true) {
            return new AnyPointOfInterestActivityAssessmentTargetProvider {
                FilterType = filterType,
                FallbackToFirstFreeAdjacentPosition = fallbackToFirstFreeAdjacentPosition
            };
        }

        public static AnActivityAssessmentTargetPositionProvider AssignedPointOfInterest (PointOfInterestType filterType, bool fallbackToFirstFreeAdjacentPosition = true) {
            return new AssignedPointOfInterestActivityAssessmentTargetProvider {
                FilterType = filterType,
                FallbackToFirstFreeAdjacentPosition = fallbackToFirstFreeAdjacentPosition
            };
        }

        public static AnActivityAssessmentTargetPositionProvider FirstReporterPointOfInterest (PointOfInterestType filterType, bool fallbackToFirstFreeAdjacentPosition = true) {
            return new FirstReportedPointOfInterestActivityAssessmentTargetProvider {
                FilterType = filterType,
                FallbackToFirstFreeAdjacentPosition = fallbackToFirstFreeAdjacentPosition
            };
        }

        public static AnActivityAssessmentTargetPositionProvider ReportedPointOfInterest (PointOfInterestType filterType, bool fallbackToFirstFreeAdjacentPosition = true) {
            return new ReportedPointOfInterestActivityAssessmentTargetProvider {
                FilterType = filterType,
                FallbackToFirstFreeAdjacentPosition = fallbackToFirstFreeAdjacentPosition
            };
        }

        public static AnActivityAssessmentTargetPositionProvider NullProvider = new NullActivityAssessmentTargetPositionProvider ();
        public static AnActivityAssessmentTargetPositionProvider ActivePatrolPointProvider = new ActivePatrolPointActivityAssessmentTargetPositionProvider ();
        public static AnActivityAssessmentTargetPositionProvider CheatClosestEnemyProvider = new CheatClosestEnemiesActivityAssessmentTargetProvider ();
        public static AnActivityAssessmentTargetPositionProvider AlliesProvider = new AlliesActivityAssessmentTargetPositionProvider ();
        public static AnActivityAssessmentTargetPositionProvider AuthorityProvider = new AuthorityActivityAssessmentTargetProvider ();
        public static AnActivityAssessmentTargetPositionProvider ClosestAuthorityProvider = new ClosestAuthorityActivityAssessmentTargetProvider ();
        public static AnActivityAssessmentTargetPositionProvider RecentExplosions = new RecentExplosionsActivityAssessmentTargetProvider ();
        public static AnActivityAssessmentTargetPositionProvider ClosestPointInTargetAoI = new ClosestPointInTargetAoIActivityAssessmentTargetProvider ();
        public static AnActivityAssessmentTargetPositionProvider AssignedGuardPointProvider = new AssignedGuardPointActivityAssesmentTargetProvider ();
    }

    /// <summary>
    /// All three members take the same arguments; an implementation may use some and ignore the
    /// rest, as the explosion provider reads only the assessment and the context.
    /// </summary>
    public abstract class AnActivityAssessmentTargetPositionProvider {
        public abstract bool VerifyTarget (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position);
        public abstract IntVector2D GetTargetPosition (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position);
        public abstract List<IntVector2D> GetTargetPositions (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position);
    }

    public class NullActivityAssessmentTargetPositionProvider : AnActivityAssessmentTargetPositionProvider {
        /// <summary>
        /// Always false, so no target is ever accepted through this provider.
        /// </summary>
        public override bool VerifyTarget (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            return false;
        }

        public override IntVector2D GetTargetPosition (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            throw new NotImplementedException ();
        }

        public override List<IntVector2D> GetTargetPositions (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            throw new NotImplementedException ();
        }
    }


    public class RecentExplosionsActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider {
        public override bool VerifyTarget (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            // The query runs only when the cache lacks a list under "TargetPositions"; later calls
            // with the same cache reuse the stored list, even if new noises have appeared since.
            List<IntVector2D> noises = context[activityAssessment].CreateOrGet ("TargetPositions", (() => {
                var agent = context.AIAgent.Entity;
                var agentGridPosition = agent.GetAgentGridPosition ();

                // Keeps Noise points whose data id is the explosion id and whose age is at most 2,
                // ordered nearest first by squared distance. With the agent at (0,0), points at
                // (3,4) and (1,1) score 25 and 2, so (1,1) comes first. Squared distance gives the
                // same order as true distance without taking a square root.
                return context.AIAgent.AITeam.PointOfInterestManagement.PointsOfInterest
                .Where (a => a.Type == PointOfInterestType.Noise)
                .Where (a => a.GetData<NoiseData> ().Id == RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.Noise.Explosion)
                .Where (a => a.GetAge () <= 2)
                .OrderBy (a => a.Position.DistanceToSquared (agentGridPosition))
                .Select (a => a.Position)
                .ToList ();
            }));

            // An empty list, as when every explosion is older than 2, rejects the target.
            return noises.Any ();
        }

        public override IntVector2D GetTargetPosition (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            // Takes the nearest stored position. Get throws KeyNotFoundException if VerifyTarget
            // never filled the entry, and First throws on an empty list, which a true result from
            // VerifyTarget rules out.
            return context[activityAssessment].Get<List<IntVector2D>> ("TargetPositions").First ();
        }

        public override List<IntVector2D> GetTargetPositions (AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position) {
            // Returns the cached list itself, so a caller that edits it changes what later calls
            // on this cache see.
            return context[activityAssessment].Get<List<IntVector2D>> ("TargetPositions");
        }
    }
}
