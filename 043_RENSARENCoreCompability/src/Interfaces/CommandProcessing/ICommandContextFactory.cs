/*
 * Builds an ICommandContext around a given ICommandProcessor.
 */
namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface ICommandContextFactory
    {
        ICommandContext Create(ICommandProcessor commandProcessor);
    }
}
