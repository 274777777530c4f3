/*
 * Holds runtime movement triggers that can be enumerated and captured as a snapshot. Triggers are
 * set up from level data, added from definitions and removed one at a time. Entity position
 * updates and status value condition refreshes are pushed in, and it joins the event system.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange
{
    public interface ITileTriggerController : IEnumerable<ARuntimeMovementTrigger>, IEventSystemInterest, ISnapshotable<TileTriggerControllerSnapshot>
    {
        void RemoveTrigger(ARuntimeMovementTrigger runtimeMovementTrigger);

        void UpdateStatusValueConditions();

        void OnEntityPositionUpdate(Gameworld.Entities.Entity entity, IntVector2D position);

        ARuntimeMovementTrigger AddMovementTrigger(MovementTriggerDefinition movementTriggerDefinition);

        void InitalizeFrom(ILevelData levelData);
    }
}
