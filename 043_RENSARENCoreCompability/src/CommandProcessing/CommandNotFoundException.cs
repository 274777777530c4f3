/*
 * Thrown by CommandProcessor when the finder yields no type for a name; CommandName keeps that
 * name.
 */
namespace RENSAREN.Core.Compability.CommandProcessing
{
    public class CommandNotFoundException : CommandException
    {
        public CommandNotFoundException(string commandName)
            : base(string.Format("Command '{0}' not found.", commandName))
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }
}
