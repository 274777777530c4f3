/*
 * Runs a typed command. The text becomes a CommandString, the ICommandFinder supplies the type,
 * and a new instance parses the arguments and then executes with a shared context.
 * CommandContextFactory builds that context on first use, and the processor keeps it until
 * RefreshContext, so the factory must be set before a command runs or help is shown.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    using System;

    public class CommandProcessor : ICommandProcessor
    {
        private readonly ICommandFinder mCommandFinder;
        private ICommandContext mCommandContext;

        public ICommandContextFactory CommandContextFactory { get; set; }

        private ICommandContext Context
        {
            // Passing this lets commands call back into the processor, as ExecuteCommand does for
            // each file line.
            get { return mCommandContext ?? (mCommandContext = CommandContextFactory.Create(this)); }
        }

        public CommandProcessor(ICommandFinder commandFinder)
        {
            mCommandFinder = commandFinder;
        }

        public void RefreshContext()
        {
            mCommandContext = CommandContextFactory.Create(this);
        }

        public void Execute(string command)
        {
            Execute(CommandString.Parse(command));
        }

        public void Execute(CommandString commandString)
        {
            if (commandString == CommandString.Empty)
            {
                return;
            }

            ICommand command = GetCommand(commandString.CommandName);

            if (!command.Parse(commandString.Arguments))
            {
                throw new CommandInvalidArgumentsException(commandString.CommandName);
            }

            command.Execute(Context);
        }

        public void DisplayHelp(string commandName)
        {
            ICommand command = GetCommand(commandName);
            Context.PresentationLayer.PresentStringFeedback(command.GetUsage());
        }

        private ICommand GetCommand(string commandName)
        {
            Type commandType = mCommandFinder.GetCommand(commandName);

            if (commandType == null)
            {
                throw new CommandNotFoundException(commandName);
            }

            // Needs a public parameterless constructor; a fresh instance per call keeps parsed
            // arguments from carrying over between runs.
            return (ICommand) Activator.CreateInstance(commandType);
        }
    }
}
