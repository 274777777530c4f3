/*
 * Executes commands given either as a CommandString or as a plain string, shows help for a named
 * command, and offers RefreshContext.
 */
using CommandString = RENSAREN.Core.Compatibility.CommandProcessing.CommandString;

namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface ICommandProcessor
    {
        void Execute(CommandString commandString);
        void DisplayHelp(string commandName);
        void Execute(string command);
        void RefreshContext();
    }
}
