/*
 * Rule that passes when the target tile's grid cell is walkable, exposed as one shared instance
 * created on first access.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Picker
{
    public class TargetTileWalkableVerificationRule : ITilebasedActionVerificationRule
    {
        private static TargetTileWalkableVerificationRule sInstance = null;

        private TargetTileWalkableVerificationRule()
        {
        }

        public static TargetTileWalkableVerificationRule Instance
        {
            get { return sInstance ?? (sInstance = new TargetTileWalkableVerificationRule()); }
        }

        public string Message
        {
            get { return "Target tile not walkable"; }
        }

        public bool Verify(IMapRepresentation mapRepresentation, IntVector2D startPosition, int movementRange, IntVector2D targetTile)
        {
            // Only the target cell is looked at; startPosition and movementRange are ignored, so
            // distance plays no part.
            return mapRepresentation.GameGrid[targetTile].IsWalkable;
        }
    }
}
