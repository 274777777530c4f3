using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Mission
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// Sent each time a selection is entered; names the agent whose turn it is.
    /// </summary>
    public class ActiveAgentMessage
    {
        public ActiveAgentMessage(IVisualEntity activeEntity)
        {
            ActiveEntity = activeEntity;
        }

        public IVisualEntity ActiveEntity { get; private set; }
    }
}
