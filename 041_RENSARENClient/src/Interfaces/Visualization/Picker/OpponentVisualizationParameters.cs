using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// The cell of the opponent agent to highlight.
    /// </summary>
    public class OpponentVisualizationParameters
    {
        public IntVector2D AgentPosition { get; private set; }

        public OpponentVisualizationParameters(IntVector2D agentPosition)
        {
            AgentPosition = agentPosition;
        }
    }
}
