/*
 * Command contract: Parse argument strings into a bool result, Execute against a context, GetUsage
 * returns text.
 */
namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface ICommand
    {
        void Execute(ICommandContext context);
        string GetUsage();
        bool Parse(string[] arguments);
    }
}
