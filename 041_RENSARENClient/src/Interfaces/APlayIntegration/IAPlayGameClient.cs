using RENSAREN.Client.Interfaces.APlayLibraries;

namespace RENSAREN.Client.Interfaces.APlayIntegration
{
    /// <summary>
    /// The APlay client of the game server; its client-maintained communication object is the
    /// game client connection.
    /// </summary>
    public interface IAPlayGameClient : IJalroRix<IGameClientConnection>
    {
    }
}
