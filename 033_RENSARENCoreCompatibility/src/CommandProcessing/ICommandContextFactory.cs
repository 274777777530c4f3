/*
 * Builds the context that CommandProcessor hands to commands, given that processor.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public interface ICommandContextFactory
    {
        ICommandContext Create(ICommandProcessor commandProcessor);
    }
}
