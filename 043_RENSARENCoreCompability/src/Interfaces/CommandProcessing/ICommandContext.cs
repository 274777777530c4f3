/*
 * Bundles the presentation layer, command processor and command finder that are handed to an
 * executing command.
 */
namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface ICommandContext
    {
        IPresentationLayer PresentationLayer { get; }
        ICommandProcessor CommandProcessor { get; }
        ICommandFinder CommandFinder { get; }
    }
}
