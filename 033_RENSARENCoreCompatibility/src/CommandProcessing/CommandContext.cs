/*
 * Immutable bundle of the presentation layer, command processor and command finder that is handed
 * to a command's Execute. All three are set once in the constructor and never change.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
  public class CommandContext : ICommandContext
  {
    public CommandContext(IPresentationLayer presentationLayer, ICommandProcessor commandProcessor, ICommandFinder commandFinder)
    {
      this.PresentationLayer = presentationLayer;
      this.CommandProcessor = commandProcessor;
      this.CommandFinder = commandFinder;
    }

    public IPresentationLayer PresentationLayer { get; }

    public ICommandProcessor CommandProcessor { get; }

    public ICommandFinder CommandFinder { get; }
  }
}
