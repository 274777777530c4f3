using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Mission
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// The player waits while the opponent's entity acts.
    /// </summary>
    public class WaitingForOpponentMessage
    {
        public WaitingForOpponentMessage(IVisualEntity entity)
        {
            Entity = entity;
        }

        public IVisualEntity Entity { get; private set; }
    }
}
