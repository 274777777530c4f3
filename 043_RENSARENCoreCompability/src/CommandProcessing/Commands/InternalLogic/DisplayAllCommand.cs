using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing.Commands.InternalLogic
{
    /// <summary>
    ///     <see cref="ICommand" /> implementation for displaying all available commands.
    /// </summary>
    public class DisplayAllCommand : ACommand
    {
        #region Public Methods And Operators

        public static List<string> GetCommandsArray(ICommandFinder commandFinder)
        {
            HashSet<string> resultHash = new HashSet<string>();

            // Names are lowered before sorting, so the case-insensitive comparer sees identical
            // keys either way.
            List<string> availableCommands = commandFinder.GetAvailableCommands()
                .Select(cmd => cmd.Name.ToLower())
                .ToList();

            availableCommands.Sort(System.StringComparer.OrdinalIgnoreCase);

            foreach (string availableCommand in availableCommands)
            {
                // Cutting at the last "command" turns "executecommand" into "execute". A type
                // whose name lacks "command" gives an index of -1 and makes Substring throw.
                resultHash.Add(availableCommand.Substring(0, availableCommand.LastIndexOf("command", System.StringComparison.Ordinal)));
            }

            // The list is made from a HashSet, whose enumeration order is not guaranteed, so the
            // sorting above may not carry over.
            return resultHash.ToList();
        }


        private string GetCommands(ICommandFinder commandFinder)
        {
            StringBuilder result = new StringBuilder("List of available commands :\n");

            foreach (string element in GetCommandsArray(commandFinder))
                result.AppendLine(element);
            return result.ToString();
        }

        /// <summary>
        ///     Executes the command in targeted context
        /// </summary>
        /// <param name="context">The Context used to execute in</param>
        public override void Execute(ICommandContext context)
        {
            context.PresentationLayer.PresentStringFeedback(GetCommands(context.CommandFinder));
        }

        /// <summary>
        ///     Returns the usage of the command as string
        /// </summary>
        /// <returns>Usage as string representation</returns>
        public override string GetUsage()
        {
            return "usage: DisplayAll";
        }

        #endregion
    }
}
