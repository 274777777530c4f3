/*
 * Base command that accepts only an empty argument list unless a subclass overrides Parse.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
  public abstract class ACommand : ICommand
  {
    public virtual bool Parse(string[] arguments)
    {
      return arguments.Length == 0;
    }

    public abstract void Execute(ICommandContext context);

    public abstract string GetUsage();
  }
}
