using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    /// <summary>
    ///     Context for commands allowing commands to interact with the environment
    /// </summary>
    public class CommandContext : ICommandContext
    {
        /// <summary>
        /// The finder is handed to commands so that, for example, DisplayAll can list the available
        /// commands.
        /// </summary>
        private readonly ICommandFinder mCommandFinder;

        /// <summary>
        ///     Reference to the command processor in use
        /// </summary>
        private readonly ICommandProcessor mCommandProcessor;

        /// <summary>
        ///     Ref to the presentation layer
        /// </summary>
        private readonly IPresentationLayer mPresentationLayer;

        /// <summary>
        ///     Initializes a new instance.
        /// </summary>
        public CommandContext(IPresentationLayer presentationLayer, ICommandProcessor commandProcessor,
            ICommandFinder commandFinder)
        {
            // References are stored as given; none are checked for null.
            mPresentationLayer = presentationLayer;
            mCommandProcessor = commandProcessor;
            mCommandFinder = commandFinder;
        }

        #region ICommandContext Members

        /// <summary>
        ///     Gets an instance of presentation layer
        /// </summary>
        public IPresentationLayer PresentationLayer
        {
            get { return mPresentationLayer; }
        }

        /// <summary>
        ///     Gets an instance of command processor
        /// </summary>
        public ICommandProcessor CommandProcessor
        {
            get { return mCommandProcessor; }
        }

        /// <summary>
        ///     Gets an instance of command finder
        /// </summary>
        public ICommandFinder CommandFinder
        {
            get { return mCommandFinder; }
        }

        #endregion
    }
}
