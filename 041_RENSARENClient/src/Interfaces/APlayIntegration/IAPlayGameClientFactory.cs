/*
 * Single-method factory that returns an IAPlayGameClient from Create.
 */
using RENSAREN.Client.Interfaces.ClientConnectionState;

namespace RENSAREN.Client.Interfaces.APlayIntegration
{
    public interface IAPlayGameClientFactory
    {
        IAPlayGameClient Create();
    }
}
