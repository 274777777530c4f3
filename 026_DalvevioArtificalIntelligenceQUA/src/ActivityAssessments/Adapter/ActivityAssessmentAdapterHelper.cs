/*
 * Builds the selector delegates that activity assessment adapters use to ask an agent's assessment
 * connector source for candidate cells or entities. The position methods capture their arguments
 * in a closure and return a Func that runs the query each time it is invoked, so one delegate can
 * be stored in an adapter and re-evaluated on every assessment. The entity methods already match
 * Func<IAIAgentActivityAssessmentConnectorSource, List<Entity>> and can be passed as method
 * groups. Every member maps a null source to a new empty list, so callers iterate zero items
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    public static class ActivityAssessmentAdapterHelper
    {
        /// <summary>
        /// Range, ignoreLoS and ignoreOwnPosition are captured now, but the query against the
        /// source runs only when the returned delegate is called, so the result reflects the
        /// agent's state at that moment.
        /// </summary>
        public static Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> RangedPositions(int range,
            bool ignoreLoS, bool ignoreOwnPosition)
        {
            return delegate(IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
            {
                return assessmentConnectorSource != null
                    ? assessmentConnectorSource.RangedPositions(range, ignoreLoS, ignoreOwnPosition)
                    : new List<IntVector2D>();
            };
        }


        /// <summary>
        /// Same deferred pattern as RangedPositions, except that the source's full sight range
        /// query decides the extent instead of a caller-given range.
        /// </summary>
        public static Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> FullSightRangePositions(
            bool ignoreLoS, bool ignoreOwnPosition)
        {
            return delegate(IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
            {
                return assessmentConnectorSource != null
                    ? assessmentConnectorSource.FullSightRangePositions(ignoreLoS, ignoreOwnPosition)
                    : new List<IntVector2D>();
            };
        }


        /// <summary>
        /// Partial counterpart of FullSightRangePositions; only the source method that is called
        /// differs.
        /// </summary>
        public static Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> PartialSightRangePositions(
            bool ignoreLoS, bool ignoreOwnPosition)
        {
            return delegate(IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
            {
                return assessmentConnectorSource != null
                    ? assessmentConnectorSource.PartialSightRangePositions(ignoreLoS, ignoreOwnPosition)
                    : new List<IntVector2D>();
            };
        }


        /// <summary>
        /// targetHeight defaults to 0.6f and is forwarded unchanged to the source's weapon range
        /// query.
        /// </summary>
        public static Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> WeaponRangePositions(
            bool ignoreLoS, bool ignoreOwnPosition, float targetHeight = 0.6f)
        {
            return delegate(IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
            {
                return assessmentConnectorSource != null
                    ? assessmentConnectorSource.WeaponRangePositions(ignoreLoS, ignoreOwnPosition, targetHeight)
                    : new List<IntVector2D>();
            };
        }

        /// <summary>
        /// The sprint flag is fixed when the delegate is built: true selects
        /// SprintReachablePositions and false selects WalkReachablePositions, and includeOwn, false
        /// by default, is passed to whichever one is chosen.
        /// </summary>
        public static Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> ReachablePositions(bool sprint,
            bool includeOwn = false)
        {
            return delegate(IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
            {
                return assessmentConnectorSource != null
                    ? sprint
                        ? assessmentConnectorSource.SprintReachablePositions(includeOwn)
                        : assessmentConnectorSource.WalkReachablePositions(includeOwn)
                    : new List<IntVector2D>();
            };
        }


        /// <summary>
        /// Unlike the position factories, this and the entity selectors below take the source
        /// directly, so they can serve as method-group delegates for targeted adapters; each
        /// returns a fresh empty list for a null source.
        /// </summary>
        public static List<Entity> PrivateVisibleAnyoneReachable(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.PrivateVisibelAnyoneReachable();
        }


        public static List<Entity> TeamVisibleEnemies(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.TeamVisibleEnemies();
        }


        public static List<Entity> PrivateVisibleEnemies(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.PrivateVisibleEnemies();
        }


        public static List<Entity> PrivateVisibleAllies(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.PrivateVisibleAllies();
        }

        public static List<Entity> SelfSelection(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.SelfSelection();
        }

        /// <summary>
        /// Returns the list from the source's ClosestAuthority query, exposed under the shorter
        /// name Authority.
        /// </summary>
        public static List<Entity> Authority(
            IAIAgentActivityAssessmentConnectorSource assessmentConnectorSource)
        {
            if (assessmentConnectorSource == null)
            {
                return new List<Entity>();
            }

            return assessmentConnectorSource.ClosestAuthority();
        }
    }
}
