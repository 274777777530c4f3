/*
 * Builds a MovementTriggerDefinition for each active MovementTrigger in the loaded scenes. Child
 * colliders give the trigger tiles, and the rounded centre of those tiles becomes the position.
 * The trigger's own settings are copied across, and its enter, leave and stay activities are
 * converted to activity references through DefaultLevelFactory. Unlike the area export, no ID
 * check is made before building a definition.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [IgnoreForCoverage]
    public class MovementTriggerExporter : IMovementTriggerExporter
    {
        public MovementTriggerDefinition[] ExportAll()
        {
            return Object.FindObjectsOfType<MovementTrigger>().Select(Export).ToArray();
        }

        private static MovementTriggerDefinition Export(MovementTrigger movementTrigger)
        {
            // Most settings are read through this interface view. Only the name, the child
            // colliders and the transform come from the component itself.
            IMovementTrigger exportableTrigger = movementTrigger;
            // Made into an array once and used both for the exported tile list and for the rounded
            // centre position.
            var triggerArea = TeamSpecificArea.DetermineArea(
                movementTrigger.GetComponentsInChildren<Collider>(), movementTrigger.name).ToArray();

            // Team ids below zero are dropped, so [-1, 0, 2] exports as [0, 2]. Orientation is the
            // transform's world Euler angles, in degrees.
            return new MovementTriggerDefinition
                   {
                       Id = exportableTrigger.Id,
                       TriggerArea = triggerArea
                           .Select(i => (SerializableIntVector2)i)
                           .ToArray(),
                       SuspendedOnStart = exportableTrigger.SuspendedOnStart,
                       Position = triggerArea.CenterOfGravity().RoundToIntVector2D(),
                       ActivationConditions = exportableTrigger.ActivationConditions.ToArray(),

                       AllTeamMemberConstraint = exportableTrigger.AllTeamMemberConstraint,

                       GameObject = exportableTrigger.GameObject,

                       OnEnterActivities =
                           DefaultLevelFactory.ConvertToActivityRefs(exportableTrigger.OnEnterActivities),

                       OnLeaveActivities =
                           DefaultLevelFactory.ConvertToActivityRefs(exportableTrigger.OnLeaveActivities),

                       OnStayActivities =
                           DefaultLevelFactory.ConvertToActivityRefs(exportableTrigger.OnStayActivities),

                       OneShotTrigger = exportableTrigger.OneShotTrigger,
                       FireOnEachTile = exportableTrigger.FireOnEachTile,

                       Team = exportableTrigger.Team.Where(id => id >= 0).ToArray(),

                       TeamConstraint = exportableTrigger.TeamConstraint,
                       Orientation = new SerializableVector3
                                     (
                           movementTrigger.transform.eulerAngles.x,
                           movementTrigger.transform.eulerAngles.y,
                           movementTrigger.transform.eulerAngles.z
                       )
                   };
        }
    }
}
