namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Stateless signal shared through Instance; a skill runs, so nothing can be picked.
    /// </summary>
    public class SkillInProgressMessage
    {
        private SkillInProgressMessage()
        {
        }

        public static readonly SkillInProgressMessage Instance = new SkillInProgressMessage();
    }
}
