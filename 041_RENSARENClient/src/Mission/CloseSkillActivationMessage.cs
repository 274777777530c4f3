namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Stateless signal shared through Instance; closes the skill activation window.
    /// </summary>
    public class CloseSkillActivationMessage
    {
        private CloseSkillActivationMessage()
        {
        }

        public static readonly CloseSkillActivationMessage Instance = new CloseSkillActivationMessage();
    }
}
