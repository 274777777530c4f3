/*
 * Lists every command the finder knows in one feedback message, as lowercase names without the
 * 'command' suffix; HelpCommand reuses this and only changes its usage text.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.Commands.InternalLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    [UsedImplicitly]
    public class DisplayAllCommand : ACommand
    {
        /// <summary>
        /// Lowercases and sorts the names, cuts each at its last 'command', and drops duplicates
        /// through the set: 'ExecuteCommand' becomes 'execute', and a name without that word stays
        /// whole.
        /// </summary>
        public static List<string> GetCommandsArray(ICommandFinder commandFinder)
        {
            var availableCommands = new HashSet<string>();
            var availableCommandsList = commandFinder.GetAvailableCommands().Select(cmd => cmd.Name.ToLower()).ToList();
            availableCommandsList.Sort(StringComparer.OrdinalIgnoreCase);

            foreach (string command in availableCommandsList)
            {
                int commandIndex = command.LastIndexOf("command", StringComparison.OrdinalIgnoreCase);
                availableCommands.Add(commandIndex < 0 ? command : command.Substring(0, commandIndex));
            }

            return availableCommands.ToList();
        }

        private static string GetCommands(ICommandFinder commandFinder)
        {
            // Header line first, then one name per line.
            var commandHelpLines = new StringBuilder("List of available commands :\n");

            foreach (string command in GetCommandsArray(commandFinder))
            {
                commandHelpLines.AppendLine(command);
            }

            return commandHelpLines.ToString();
        }

        public override void Execute(ICommandContext context)
        {
            context.PresentationLayer.PresentStringFeedback(GetCommands(context.CommandFinder));
        }

        public override string GetUsage()
        {
            return "usage: DisplayAll";
        }
    }

    /// <summary>
    /// The finder discovers this type too, so the list shows both 'help' and 'displayall'.
    /// </summary>
    [UsedImplicitly]
    public class HelpCommand : DisplayAllCommand
    {
        public override string GetUsage()
        {
            return "usage: help";
        }
    }
}
