/*
 * Creates plain ClientCommandContext objects that carry only the presentation layer, the command
 * finder and the requesting processor.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands.Contexts
{
	public class ClientCommandContextFactory : ICommandContextFactory
	{
	    private readonly ICommandFinder mCommandFinder;
	    private readonly IPresentationLayer mPresentationLayer;

		public ClientCommandContextFactory(
			IPresentationLayer presentationLayer,
			ICommandFinder commandFinder
		)
		{
			mPresentationLayer = presentationLayer;
			mCommandFinder = commandFinder;
		}

	    public ICommandContext Create(ICommandProcessor commandProcessor)
	    {
            return new ClientCommandContext(mPresentationLayer, commandProcessor, mCommandFinder);
	    }
	}

    /// <summary>
    /// Adds no members to CommandContext; ProfileCommandContext builds on top of it.
    /// </summary>
    public class ClientCommandContext : CommandContext
    {
        public ClientCommandContext(IPresentationLayer presentationLayer, ICommandProcessor commandProcessor, ICommandFinder commandFinder) : base(presentationLayer, commandProcessor, commandFinder)
        {
        }
    }
}
