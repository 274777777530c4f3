/*
 * Thrown by CommandProcessor when a command's Parse returns false; carries the command name as
 * typed, which the message also includes.
 */
using RENSAREN.Core.Compability.CommandProcessing;

namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public class CommandInvalidArgumentsException : CommandException
    {
        public string CommandName { get; private set; }

        public CommandInvalidArgumentsException(string commandName)
            : base(string.Format("Invalid arguments specified for command '{0}'.", commandName))
        {
            CommandName = commandName;
        }
    }
}
