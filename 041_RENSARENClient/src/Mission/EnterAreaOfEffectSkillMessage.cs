using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Mission
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// An area skill of the active entity is aimed at the anchor cell; sent again whenever the
    /// anchor moves.
    /// </summary>
    public class EnterAreaOfEffectSkillMessage
    {
        public EnterAreaOfEffectSkillMessage(IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D anchor)
        {
            ActiveEntity = activeEntity;
            Skill = skill;
            Anchor = anchor;
        }

        public IVisualEntity ActiveEntity { get; private set; }

        public RuntimeSkillData Skill { get; private set; }

        public IntVector2D Anchor { get; private set; }
    }
}
