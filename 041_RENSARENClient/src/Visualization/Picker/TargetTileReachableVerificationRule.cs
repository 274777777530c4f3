/*
 * Checks whether a target tile can be reached from a start position within a given movement range.
 * It does this through a single shared rule instance, created on first access, whose Verify asks
 * the map for a path and reports whether that path has any steps.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Picker
{
    public class TargetTileReachableVerificationRule : ITilebasedActionVerificationRule
    {
        private static TargetTileReachableVerificationRule sInstance = null;

        private TargetTileReachableVerificationRule()
        {
        }

        public static TargetTileReachableVerificationRule Instance
        {
            get { return sInstance ?? (sInstance = new TargetTileReachableVerificationRule()); }
        }

        public string Message
        {
            get { return "Not enough actions to reach target position"; }
        }

        public bool Verify(IMapRepresentation mapRepresentation, IntVector2D startPosition, int movementRange, IntVector2D targetTile)
        {
            var pathResult = mapRepresentation.GetPath(startPosition, targetTile, movementRange);

            // An empty path result means no route within movementRange, so Verify returns false.
            return pathResult.Any();
        }
    }
}
