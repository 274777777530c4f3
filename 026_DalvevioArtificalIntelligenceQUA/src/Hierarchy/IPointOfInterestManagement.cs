using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    /// <summary>
    /// Interface for managing points of interest
    /// </summary>
    public interface IPointOfInterestManagement
    {
        /// <summary>
        /// Gets all PointsOfInterest.
        /// </summary>
        List<PointOfInterest> PointsOfInterest { get; }

        /// <summary>
        /// Gets the Infobyte state to check point of interest predicates against.
        /// </summary>
        StatusValueContainer GamewoldStatusValues { get; }
        
        /// <summary>
        /// Gets the PointOfInterest at the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="predicate">The optaional interest point predicate.</param>
        /// <returns></returns>
        PointOfInterest GetPointOfInterestAtPosition(IntVector2D position, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Gets the PointsOfInterest at the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="range">The range.</param>
        /// <param name="predicate">The interest point predicate.</param>
        /// <returns></returns>
        List<PointOfInterest> GetPointsOfInterestAtPosition(IntVector2D position, int range, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Gets the closest PointOfInterest to the position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="maxDistance">The maximum distance.</param>
        /// <param name="predicate">The interest point predicate.</param>
        /// <returns></returns>
        PointOfInterest GetClosestPointOfInterest(IntVector2D position, float maxDistance, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Gets the closest PointOfInterest for a Reporter
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="maxDistance">The maximum distance.</param>
        /// <param name="agent">The agent who will report it.</param>
        /// <param name="predicate">The interest point predicate.</param>
        /// <returns></returns>        
        PointOfInterest GetClosestPointOfInterestForReporter(IntVector2D position, float maxDistance, Entity agent, Func<PointOfInterest, bool> predicate = null);
        
        /// <summary>
        /// Gets the closest PointOfInterest for an Assignee.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="maxDistance">The maximum distance.</param>
        /// <param name="agent">The agent we're wanting to assign to it.</param>
        /// <param name="predicate">The interest point predicate.</param>
        /// <returns></returns>        
        PointOfInterest GetClosestPointOfInterestForAssignee(IntVector2D position, float maxDistance, Entity agent, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Gets the closest PointOfInterestFree.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="maxDistance">The maximum distance.</param>
        /// <param name="predicate">The interest point predicate.</param>
        /// <returns></returns>        
        PointOfInterest GetClosestPointOfInterestFree(IntVector2D position, float maxDistance, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Gets the free point of interest this Agent is closest to.
        /// </summary>
        /// <param name="agent"></param>
        /// <param name="maxDistance"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        PointOfInterest GetFreePointOfInterestWhereClosestReporter(Entity agent, float maxDistance, Func<PointOfInterest, bool> predicate);
        
        /// <summary>
        /// Gets the free points of interest this Agent is closest to.
        /// </summary>
        /// <param name="agent"></param>
        /// <param name="maxDistance"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        List<PointOfInterest> GetFreePointsOfInterestWhereClosestReporter(
            Entity agent, 
            float maxDistance, 
            Func<PointOfInterest, bool> predicate);

        /// <summary>
        /// Clears the interest point.
        /// </summary>
        /// <param name="pointOfInterest">The interest point.</param>
        void ClearPointOfInterest(PointOfInterest pointOfInterest);

        /// <summary>
        /// Clears the points of interest in bulk.
        /// </summary>
        /// <param name="pointsOfInterestAtPosition">The points of interest.</param>
        void ClearPointsOfInterest(List<PointOfInterest> pointsOfInterestAtPosition);

        /// <summary>
        /// Clears the points of interest in bulk.
        /// </summary>
        /// <param name="pointsOfInterest">The points of interest.</param>
        void ClearPointsOfInterest(params PointOfInterest[] pointsOfInterest);

        /// <summary>
        /// Clears the points of interest at position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="range">The range.</param>
        /// <param name="predicate">The interest point predicate.</param>
        void ClearPointsOfInterestAtPosition(IntVector2D position, int range, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Clears the first point of interest at position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="predicate">The interest point predicate.</param>
        void ClearPointOfInterestAtPosition(IntVector2D position, Func<PointOfInterest, bool> predicate = null);

        /// <summary>
        /// Removes _PointOfInterests which are older than x
        /// </summary>
        /// <param name="currentTime">What's the current time?</param>
        /// <param name="maxAge">How old can they be?</param>
        void ClearPointsOInterestOlderThan(int currentTime, int maxAge);

        /// <summary>
        /// Adds the interest point.
        /// </summary>
        /// <param name="pointOfInterest">The interest point.</param>
        void AddPointOfInterest(PointOfInterest pointOfInterest);

        /// <summary>
        /// Adds a point of interest
        /// </summary>
        /// <param name="reporters">Those spotting this point of interest</param>
        /// <param name="position">Where it is at</param>
        /// <param name="typeOfPoI">The type of the PoI</param>
        /// <param name="data">Data to use with the PoI</param>
        /// <param name="referenceEntity">The reference entity for the interest point</param>
        /// <param name="gameworldStatusValues">The world status values</param>
        /// <returns>New interest point if no similar one was found, otherwise the already existing interest point</returns>
        PointOfInterest AddPointOfInterest(IEnumerable<Entity> reporters, IntVector2D position, PointOfInterestType typeOfPoI, int lastProcessedRound, object data, Entity referenceEntity, StatusValueContainer gameworldStatusValues);
    }
}
