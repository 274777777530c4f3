using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    /// <summary>
    ///     A command context factory
    /// </summary>
    public class CommandContextFactory : ICommandContextFactory
    {
        private readonly ICommandFinder mCommandFinder;
        private readonly IPresentationLayer mPresentationLayer;

        /// <summary>
        /// The presentation layer and finder are shared by every context this factory creates; only
        /// the processor differs.
        /// </summary>
        public CommandContextFactory(IPresentationLayer presentationLayer, ICommandFinder commandFinder)
        {
            mPresentationLayer = presentationLayer;
            mCommandFinder = commandFinder;
        }

        /// <summary>
        ///     Create a command context
        /// </summary>
        /// <param name="commandProcessor">Command processor to use in context</param>
        /// <returns>An inited command context instance</returns>
        public ICommandContext Create(ICommandProcessor commandProcessor)
        {
            // A new context is built on every call; CommandProcessor caches the result itself.
            return new CommandContext(mPresentationLayer, commandProcessor, mCommandFinder);
        }
    }
}
