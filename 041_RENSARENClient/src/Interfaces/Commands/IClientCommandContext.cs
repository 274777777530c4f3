/*
 * Extends the command context so that client commands can reach the APlay containment hub.
 */
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;

namespace RENSAREN.Client.Interfaces.Commands
{
    public interface IClientCommandContext : ICommandContext
    {
        IAPlayContainment APlayContainment {get; }
    }
}
