using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IAccountCommunicationObjectAPImpl
    /// </summary>
    public interface IAccountCommunicationObjectImpl
    {
        // public members of the generated __IAccountCommunicationObjectAPImpl

        string SerializedAccountMetaData { get; }

        /// <summary>
        /// Entity id of this object in APlay.
        /// </summary>
        ulong APlayEntityId { get; }

        // public methods of the generated __IAccountCommunicationObjectAPImpl
        bool RequiresInit();

        /// <summary>
        /// Sends a statistics event given as serialized JSON.
        /// </summary>
        void LogStatisticsEvent(string JsonSerializedMessage__);
    }
}
