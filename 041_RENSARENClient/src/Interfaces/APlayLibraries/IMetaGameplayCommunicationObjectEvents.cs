using RENSAREN.Client.Interfaces.Events;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IMetaGameplayCommunicationObjectEvents
    {
        /// <summary>
        /// Handlers called by the server for mission start and matchmaking.
        /// </summary>
        void onStartMissionAccepted(MissionInfo missionInfo__);
        void onStartMissionCancelled(string Reason__);
        /// <summary>
        /// The mission spec arrives as a serialized string.
        /// </summary>
        void onMadeMatch(string serializedMissionSpec__);
        /// <summary>
        /// The method name is spelled "Respont"; it must stay as written to match the interface.
        /// </summary>
        void onRespontToMessage(string responseData__, ulong responseId__);
    }
}
