using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Opens the skill activation window for the skill whose storyboard starts.
    /// </summary>
    public class OpenSkillActivationMessage
    {
        public OpenSkillActivationMessage(RuntimeSkillData skill)
        {
            Skill = skill;
        }

        public RuntimeSkillData Skill { get; private set; }
    }
}
