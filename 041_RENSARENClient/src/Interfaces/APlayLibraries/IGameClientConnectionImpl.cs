using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IGameClientConnectionAPImpl
    /// </summary>
    public interface IGameClientConnectionImpl : IAnClientConnectionImpl
    {
        // public members of the generated __IGameClientConnectionAPImpl
        string RequiredGameplayVersion { get; }

        // public methods of the generated __IGameClientConnectionAPImpl
        void RequestToLogin(string SessionHash__, string DeviceModel__, string Language__);

        /// <summary>
        /// Asks the server for its time; the answer comes through onResyncTime.
        /// </summary>
        void RequestTimeResync();

        /// <summary>
        /// Heartbeat to the server.
        /// </summary>
        void SendHeartBeatToServer();
    }
}
