/*
 * Thrown by CommandProcessor.Execute when a command's Parse returns false; CommandName keeps the
 * name exactly as requested.
 */
namespace RENSAREN.Core.Compability.CommandProcessing
{
    public class CommandInvalidArgumentsException : CommandException
    {
        public CommandInvalidArgumentsException(string commandName)
            : base(string.Format("Invalid arguments specified for command '{0}'.", commandName))
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }
}
