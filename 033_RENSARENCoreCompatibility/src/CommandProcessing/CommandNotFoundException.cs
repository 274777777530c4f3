/*
 * Thrown by CommandProcessor when the finder returns no type for a name; keeps that name in
 * CommandName and in the message.
 */
using RENSAREN.Core.Compability.CommandProcessing;

namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public class CommandNotFoundException : CommandException
    {
        public string CommandName { get; private set; }

        public CommandNotFoundException(string commandName) : base(string.Format("Command '{0}' not found.", commandName))
        {
            CommandName = commandName;
        }
    }
}
