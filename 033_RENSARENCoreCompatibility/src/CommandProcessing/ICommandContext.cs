/*
 * Bundles what a running command may reach: output, the processor and the finder.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public interface ICommandContext
    {
        IPresentationLayer PresentationLayer { get; }

        ICommandProcessor CommandProcessor { get; }

        ICommandFinder CommandFinder { get; }
    }
}
