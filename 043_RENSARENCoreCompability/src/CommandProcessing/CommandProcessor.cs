using System;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using CommandString = RENSAREN.Core.Compatibility.CommandProcessing.CommandString;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    /// <summary>
    ///     The default implementation of <see cref="ICommandProcessor" />.
    /// </summary>
    public class CommandProcessor : ICommandProcessor
    {
        #region Fields

        private readonly ICommandFinder mCommandFinder;
        private readonly ICommandContextFactory mCommandContextFactory;

        private ICommandContext mCommandContext;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="commandContextFactory">The command context factory to use.</param>
        /// <param name="commandFinder">Command to execute</param>
        public CommandProcessor(ICommandContextFactory commandContextFactory, ICommandFinder commandFinder)
        {
            mCommandContextFactory = commandContextFactory;
            mCommandFinder = commandFinder;
        }

        #endregion

        #region ICommandProcessor Members

        /// <summary>
        ///     Get the current context of this command processor.
        /// </summary>
        public ICommandContext Context
        {
            // The context is created lazily on first use and then reused until RefreshContext
            // replaces it.
            get { return mCommandContext ?? (mCommandContext = mCommandContextFactory.Create(this)); }
        }

        /// <summary>
        ///     Refresh the command context of this command processor.
        /// </summary>
        public void RefreshContext()
        {
            // Call this after the factory's dependencies change; contexts already handed to
            // running commands are not updated.
            mCommandContext = mCommandContextFactory.Create(this);
        }

        /// <summary>
        ///     Executes the command passed as string using InputParser
        /// </summary>
        /// <param name="command">Command containing command and arguments</param>
        public void Execute(string command)
        {
            Execute(CommandString.Parse(command));
        }

        /// <summary>
        ///     Executes a command decribed by a <see cref="CommandString" />.
        /// </summary>
        /// <param name="commandString">
        ///     A <see cref="CommandString" /> describing the command to execute.
        /// </param>
        public void Execute(CommandString commandString)
        {
            // An empty input is detected by reference, so only the shared CommandString.Empty
            // instance is skipped.
            if (ReferenceEquals(commandString, CommandString.Empty))
                return;

            // A new command instance is created for every execution, so argument members never
            // carry over between runs.
            ICommand command = GetCommand(commandString.CommandName);

            // Parse must run before Execute, because Execute reads the members that Parse fills
            // in.
            if (!command.Parse(commandString.Arguments))
                throw new CommandInvalidArgumentsException(commandString.CommandName);

            command.Execute(Context);
        }

        /// <summary>
        ///     Displays the usage string of the command corresponding to the given <paramref name="commandName" />.
        /// </summary>
        /// <param name="commandName">
        ///     The name of the command to display the usage string for.
        /// </param>
        public void DisplayHelp(string commandName)
        {
            // DisplayHelp throws CommandNotFoundException for an unknown name instead of printing
            // anything.
            ICommand command = GetCommand(commandName);

            Context.PresentationLayer.PresentStringFeedback(command.GetUsage());
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Get the corresponding to the given <paramref name="commandName" />. The corresponding command is the one where the
        ///     suffix "Command" concatenated to the <paramref name="commandName" /> leads to the command's name (ignore case!).
        /// </summary>
        /// <param name="commandName">
        ///     The name of the command which should be instantiated.
        /// </param>
        private ICommand GetCommand(string commandName)
        {
            Type commandType = mCommandFinder.GetCommand(commandName);

            if (commandType == null)
                throw new CommandNotFoundException(commandName);

            // Requires a public parameterless constructor; otherwise the call throws at runtime.
            return (ICommand) Activator.CreateInstance(commandType);
        }

        #endregion
    }
}
