/*
 * Turns every active AreaOfInterest component in the loaded scenes into a serializable
 * AreaOfInterestDefinition. ExportAll finds the components and maps each one through Export.
 * Export checks the ID, derives the trigger tiles and their centre from the child colliders, and
 * asks the shared static guard-point and patrol-route exporters for the nested definitions. The
 * route exporter in turn calls a patrol-point exporter for each route. An exception thrown for any
 * single area stops the whole export, because ToArray runs the LINQ chain at once and does not
 * catch anything.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [IgnoreForCoverage]
    public class AreaOfInterestExporter : IAreaOfInterestExporter
    {
        /// <summary>
        /// Static and created once, so every Export call on any instance of this class shares the
        /// same two nested exporters.
        /// </summary>
        private static readonly IGuardPointExporter sGuardPointExporter = new GuardPointExporter();
        private static readonly IPatrolRouteExporter sPatrolRouteExporter = new PatrolRouteExporter();

        public AreaOfInterestDefinition[] ExportAll()
        {
            return Object.FindObjectsOfType<AreaOfInterest>().Select(Export).ToArray();
        }

        private static AreaOfInterestDefinition Export(AreaOfInterest areaOfInterest)
        {
            // The ID is checked before any other work because definitions refer to one another by
            // ID. An area without one aborts the export, and the message names its GameObject so
            // it can be found.
            if (string.IsNullOrEmpty(areaOfInterest.ID))
            {
                throw new Exception(string.Format(
                    "AreaOfInterestExporter.Export(): AreaOfInterest {0} has no Id set!",
                    areaOfInterest.name));
            }

            IAreaOfInterest exportableArea = areaOfInterest;

            // The tiles are made into an array once and reused for both TriggerArea and Position,
            // so DetermineArea runs only once per area.
            var triggerArea = TeamSpecificArea.DetermineArea(
                areaOfInterest.GetComponentsInChildren<Collider>(), areaOfInterest.name).ToArray();

            var guardPointDefinitions = sGuardPointExporter.ExportAll(areaOfInterest);
            var patrolRouteDefinitions = sPatrolRouteExporter.ExportAll(areaOfInterest);

            // Position is the CenterOfGravity of the trigger tiles rounded to whole tile
            // coordinates. Connected areas whose ID is null or empty are dropped rather than
            // failing the export. Orientation copies the transform's world Euler angles, in
            // degrees.
            return new AreaOfInterestDefinition
                   {
                       Id = areaOfInterest.ID,
                       TriggerArea = triggerArea
                           .Select(i => (SerializableIntVector2)i)
                           .ToArray(),
                       SuspendedOnStart = exportableArea.SuspendedOnStart,
                       Position = triggerArea.CenterOfGravity().RoundToIntVector2D(),
                       ActivationConditions = exportableArea.ActivationConditions.ToArray(),
                       GameObject = exportableArea.GameObject,
                       Team = exportableArea.Team,
                       Priority = exportableArea.Priority,
                       PatrolRouteDefinitions = patrolRouteDefinitions,
                       GuardPointDefinitions = guardPointDefinitions,
                       ConnectedAreasOfInterestIDs =
                           areaOfInterest.ConnectedAreasOfInterest.Where(a => !string.IsNullOrEmpty(a.ID)).
                               Select(b => b.ID).ToList(),
                       TagStrings = areaOfInterest.TagsAsStrings,
                       Orientation = new SerializableVector3
                                     (
                           areaOfInterest.transform.eulerAngles.x,
                           areaOfInterest.transform.eulerAngles.y,
                           areaOfInterest.transform.eulerAngles.z
                       )
                   };
        }
    }
}
