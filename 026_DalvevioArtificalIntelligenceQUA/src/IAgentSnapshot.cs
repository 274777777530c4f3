/*
 * Records what is known about another entity: health, range, accuracy, walk and sprint limits,
 * current logical position and an optional last known position. The last known position can be
 * queried filtered by LastKnownPositionType. Update refreshes the snapshot, and
 * CheckPointOfInterestManagement hands it a point-of-interest manager.
 */
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAgentSnapshot
    {
        int Health { get; set; }
        int Range { get; set; }

        IntVector2D LogicalPosition { get; }
        PointOfInterest LastKnownPosition { get; }
        int MaximumWalkRange { get; set; }
        int MaximumSprintRange { get; set; }

        float Accuracy { get; set; }

        Entity Entity { get; set; }

        bool HasLastKnownPosition(LastKnownPositionType[] types = null);
        bool TryGetLastKnownPosition(out PointOfInterest lastKnownPosition, LastKnownPositionType[] types = null);
        void Update();

        void CheckPointOfInterestManagement(IPointOfInterestManagement pointOfInterestManagement);
    }

    /// <summary>
    /// Kinds of last known position that HasLastKnownPosition and TryGetLastKnownPosition can
    /// filter by.
    /// </summary>
    public enum LastKnownPositionType
    {
        LastSeen,
        Suspected,
        Lost,
        Visible
    }
}
