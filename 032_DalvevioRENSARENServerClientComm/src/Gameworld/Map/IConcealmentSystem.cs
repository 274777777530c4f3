/*
 * Decides whether one entity is concealed from another: at its current position, at a given
 * position, or on a specific cell seen from a direction. Stealth mode is switched per entity.
 * Further checks test whether concealment is lost while crossing height between two links, and
 * list the concealment directions from one position towards another. The system joins the event
 * system and listens to turn phases, so implementations react to events and turn changes as well
 * as to direct queries.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IConcealmentSystem : IEventSystemInterest, ITurnPhaseListener
    {
        bool IsConcealed(Entity sourceEntity, Entity concealedOverEntity);

        void SetIsInStealthMode(Entity entity, bool isInStealthMode);

        bool IsConcealedAtPosition(Entity sourceEntity, IntVector2D position, Entity concealedOverEntity);

        bool IsConcealmentAbilityLostWhileHeightTraversal(IRuntimeGrid grid, IRuntimeGridCell gridCell, IRuntimeGridLink previousLink, IRuntimeGridLink nextLink);

        bool CamouflageConcealedAtMapPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction);

        bool IsConcealedOnMapAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction);

        bool IsConcealedOnMap(Entity entity, Entity concealedOverEntity, IRuntimeGridCell cell, DirectionType direction);

        List<DirectionType> GetConcealmentLinksTowards(IntVector2D sourcePosition, IntVector2D targetPosition);
    }
}
