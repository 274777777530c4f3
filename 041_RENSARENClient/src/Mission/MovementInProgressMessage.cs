namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Stateless signal shared through Instance; a movement runs, so nothing can be picked.
    /// </summary>
    public class MovementInProgressMessage
    {
        private MovementInProgressMessage()
        {
        }

        public static readonly MovementInProgressMessage Instance = new MovementInProgressMessage();
    }
}
