using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Mission
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// The standard skill selection was entered for the active entity, which may be null.
    /// </summary>
    public class EnterStandardSkillMessage
    {
        public EnterStandardSkillMessage(IVisualEntity activeEntity)
        {
            ActiveEntity = activeEntity;
        }

        public IVisualEntity ActiveEntity { get; private set; }
    }
}
