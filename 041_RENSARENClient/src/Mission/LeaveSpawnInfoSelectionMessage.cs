namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Stateless signal shared through Instance; the spawn selection was left.
    /// </summary>
    public class LeaveSpawnInfoSelectionMessage
    {
        private LeaveSpawnInfoSelectionMessage()
        {
        }

        public static readonly LeaveSpawnInfoSelectionMessage Instance = new LeaveSpawnInfoSelectionMessage();
    }
}
