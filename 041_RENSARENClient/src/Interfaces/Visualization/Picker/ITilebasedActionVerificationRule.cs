/*
 * Defines one rule for tile-based actions. Verify tests a target tile against the map, a start
 * cell and a movement range, and Message holds the rule's text.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ITilebasedActionVerificationRule
    {
        string Message { get; }

        bool Verify(
            IMapRepresentation mapRepresentation,
            IntVector2D startPosition,
            int movementRange,
            IntVector2D targetTile);
    }
}
