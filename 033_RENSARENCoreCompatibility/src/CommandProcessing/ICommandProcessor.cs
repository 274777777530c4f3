/*
 * Runs commands from text or parsed form, shows a command's usage, and rebuilds its context.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public interface ICommandProcessor
    {
        void Execute(CommandString commandString);
        void DisplayHelp(string commandName);
        void Execute(string command);
        void RefreshContext();
    }
}
