/*
 * Payload-free singleton message signalling that the opponent initiates an agent spawn; only
 * Instance exists.
 */
namespace RENSAREN.Client.Visualization.Messages
{
    public class OpponentInitiatesAgentSpawnMessage
    {
        private OpponentInitiatesAgentSpawnMessage()
        {
            
        }

        public static readonly OpponentInitiatesAgentSpawnMessage Instance = new OpponentInitiatesAgentSpawnMessage();
    }
}
