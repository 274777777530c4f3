using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Mission
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// A skill is aimed without an agent of its own; the skill comes with the message instead of
    /// the entity's default skill.
    /// </summary>
    public class EnterStandardSkillNoAgentMessage
    {
        public EnterStandardSkillNoAgentMessage(IVisualEntity activeEntity, RuntimeSkillData skill)
        {
            ActiveEntity = activeEntity;
            Skill = skill;
        }

        public IVisualEntity ActiveEntity { get; private set; }

        public RuntimeSkillData Skill { get; private set; }
    }
}
