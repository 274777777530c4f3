/*
 * Lets communication code tell a mission instance to begin its first round.
 */
namespace RENSAREN.Client.Mission
{
    public interface IMissionInstanceCommunicationTarget
    {
        void StartFirstRound();
    }
}
