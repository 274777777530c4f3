/*
 * Declares the queries an agent offers to activity assessments for candidate positions and
 * candidate entities. Positions can be reachable by walk or sprint, or lie within a given range,
 * weapon range, or full or partial sight range. Entity queries return sets of visible allies,
 * enemies or anyone, the agent itself, or the closest authority. Position queries take flags for
 * ignoring line of sight and the agent's own cell.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public interface IAIAgentActivityAssessmentConnectorSource
    {
        List<IntVector2D> SprintReachablePositions(bool includeOwn);
        List<IntVector2D> WalkReachablePositions(bool includeOwn);
        List<IntVector2D> RangedPositions(int range, bool ignoreLoS, bool ignoreOwnPosition);
        List<Entity> PrivateVisibelAnyoneReachable();
        List<Entity> TeamVisibleEnemies();
        List<Entity> PrivateVisibleAllies();

        List<Entity> PrivateVisibleEnemies();

        List<IntVector2D> WeaponRangePositions(bool ignoreLoS, bool ignoreOwnPosition, float targetHeight = 0.6f);

        List<IntVector2D> FullSightRangePositions(bool ignoreLoS, bool ignoreOwnPosition);

        List<Entity> SelfSelection();

        List<Entity> ClosestAuthority();

        List<IntVector2D> PartialSightRangePositions(bool ignoreLoS, bool ignoreOwnPosition);
    }
}
