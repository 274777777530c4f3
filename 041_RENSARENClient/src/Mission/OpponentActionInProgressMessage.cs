namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Stateless signal shared through Instance; the opponent acts, so nothing can be picked.
    /// </summary>
    public class OpponentActionInProgressMessage
    {
        private OpponentActionInProgressMessage()
        {
        }

        public static readonly OpponentActionInProgressMessage Instance = new OpponentActionInProgressMessage();
    }
}
