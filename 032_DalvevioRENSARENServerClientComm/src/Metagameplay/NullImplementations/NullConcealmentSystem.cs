/*
 * Implements IConcealmentSystem so that nothing is ever concealed. The turn-phase hooks, the
 * stealth-mode setter and the handlers for entities appearing and disappearing do nothing, because
 * no concealment state is kept. Every concealment query, whether between entities, at a position,
 * on a map cell in a direction, or during height traversal, returns false. The only query with a
 * collection result returns a new empty list of directions.
 */
using System.Collections.Generic;

using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

using RENSAREN.Core.Compatibility.Math;


namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations
{
    public class NullConcealmentSystem : IConcealmentSystem
    {
        /// <summary>
        /// The turn hooks keep no state, so the prepare, start, continue and end phases may arrive
        /// in any order, or not at all, with the same result.
        /// </summary>
        public void PrepareStartTurn(StartTurnEvent @event)
        {
        }

        public void StartTurn(StartTurnEvent @event)
        {
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }

        public bool IsConcealed(Entity sourceEntity, Entity concealedOverEntity)
        {
            return false;
        }

        /// <summary>
        /// Stealth mode is accepted and discarded, so it never changes the answer of any query
        /// below.
        /// </summary>
        public void SetIsInStealthMode(Entity entity, bool isInStealthMode)
        {}

        public bool IsConcealedAtPosition(Entity sourceEntity, IntVector2D position, Entity concealedOverEntity)
        {
            return false;
        }

        /// <summary>
        /// Returning false means height traversal never takes concealment away, for any pair of
        /// grid links.
        /// </summary>
        public bool IsConcealmentAbilityLostWhileHeightTraversal(IRuntimeGrid grid, IRuntimeGridCell gridCell, IRuntimeGridLink previousLink, IRuntimeGridLink nextLink)
        {
            return false;
        }

        public bool CamouflageConcealedAtMapPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction)
        {
            return false;
        }

        public bool IsConcealedOnMapAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction)
        {
            return false;
        }

        public bool IsConcealedOnMap(Entity entity, Entity concealedOverEntity, IRuntimeGridCell cell, DirectionType direction)
        {
            return false;
        }

        /// <summary>
        /// A new list is built per call, so a caller may add to it without affecting other callers.
        /// </summary>
        public List<DirectionType> GetConcealmentLinksTowards(IntVector2D sourcePosition, IntVector2D targetPosition)
        {
            return new List<DirectionType>();
        }

        /// <summary>
        /// Appearance and disappearance events are ignored because there are no tracked entities to
        /// update.
        /// </summary>
        public void On(EntityAppearingEvent eventData)
        {
        }

        public void On(EntityDisappearingEvent eventData)
        {
        }
    }
}
