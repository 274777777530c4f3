/*
 * Declares the AI view of an area of interest, meaning its interesting cells and the distance to
 * the nearest such area. It also declares the enum of point-of-interest kinds.
 */
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAreaOfInterestAIRepresentation
    {
        ICollection<IntVector2D> InterestingPositions { get; }
        float DistanceToNearestAreaOfInterest { get; }

    }

    public enum PointOfInterestType
    {
        NONE,
        ALL,
        Noise,
        Corpse,
        FarVisibleEnemy,
        LastKnownPosition,
        SuspiciousObject,
    }
}
