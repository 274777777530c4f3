/*
 * Builds the serializable GuardPointDefinition list for an AreaOfInterest, with one entry per
 * guard point in GuardPoints order. Most settings are copied from the GuardPoint component, and
 * the position is derived from its colliders.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  [IgnoreForCoverage]
  public class GuardPointExporter : IGuardPointExporter
  {
    public List<GuardPointDefinition> ExportAll(AreaOfInterest areaOfInterest) {
      return areaOfInterest.GuardPoints
                           .Select(a => Export(a, areaOfInterest))
                           .ToList();
    }

    private static GuardPointDefinition Export(GuardPoint guardPoint,
                                               AreaOfInterest areaOfInterest) {
      // The area comes from every Collider on the guard point and its children. The exported
      // Position is the area's center of gravity rounded to an IntVector2D, not the transform
      // position.
      var area = TeamSpecificArea.DetermineArea(guardPoint.GetComponentsInChildren<UnityEngine.Collider>(),
                                                guardPoint.name).ToArray();

      // AreaOfInterestID ties each definition back to the area it was exported from.
      return new GuardPointDefinition {
        ID = guardPoint.ID,
        Position = area.CenterOfGravity().RoundToIntVector2D(),
        ViewDirection = guardPoint.ViewDirection,
        TagStrings = guardPoint.TagsAsStrings,
        AreaOfInterestID = areaOfInterest.ID,
        ExecutionMode = guardPoint.ExecutionMode,
        ExecutionCount = guardPoint.ExecutionCount,
        MaximumDistance = guardPoint.MaximumDistance,
        MaximumViewDirectionDeviation = guardPoint.MaximumViewDirectionDeviation,
        Activities = DefaultLevelFactory.ConvertTriggerActivityGroups(guardPoint.ActivityGroups).ToList()
      };
    }
  }
}
