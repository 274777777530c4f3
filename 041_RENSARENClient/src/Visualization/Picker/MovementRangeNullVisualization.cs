/*
 * Implements the movement range visualization with empty members, so drawing, turning off and
 * disposing all do nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
    public class MovementRangeNullVisualization : IMovementRangeVisualization
    {
        public void Dispose()
        {}

        public void VisualizeReachableCells(IGenericVisualEntity activeEntity, MovementRangeFlags showMovementRange, int skillConfiguration, int skillId)
        {}

        public void TurnOff()
        {}
    }
}
