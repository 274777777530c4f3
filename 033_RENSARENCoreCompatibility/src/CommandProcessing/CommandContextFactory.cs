/*
 * Builds command contexts that share one presentation layer and one command finder, both fixed at
 * construction, while each Create call supplies its own command processor.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
  public class CommandContextFactory : ICommandContextFactory
  {
    private readonly ICommandFinder mCommandFinder;
    private readonly IPresentationLayer mPresentationLayer;

    public CommandContextFactory(IPresentationLayer presentationLayer, ICommandFinder commandFinder)
    {
      this.mPresentationLayer = presentationLayer;
      this.mCommandFinder = commandFinder;
    }

    /// <summary>
    /// Each call allocates a new context, so contexts made for different processors never share
    /// state beyond the two shared services.
    /// </summary>
    public ICommandContext Create(ICommandProcessor commandProcessor)
    {
      return new CommandContext(this.mPresentationLayer, commandProcessor, this.mCommandFinder);
    }
  }
}
