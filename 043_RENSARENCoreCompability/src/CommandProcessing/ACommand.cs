using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    /// <summary>
    ///     Base class for simple commands
    /// </summary>
    public abstract class ACommand : ICommand
    {
        /// <summary>
        /// The constructor is protected, and CommandProcessor builds commands with
        /// Activator.CreateInstance, so concrete commands need a public parameterless constructor.
        /// </summary>
        protected ACommand()
        {
        }

        /// <summary>
        ///     Executes the command in targeted context
        /// </summary>
        /// <remarks>
        ///     When Execute is called on a command all arguments are available as public members.
        ///     They can freely be used in this function.
        /// </remarks>
        /// <param name="context">The Context used to execute in</param>
        public abstract void Execute(ICommandContext context);

        /// <summary>
        ///     Returns the usage of the command as string
        /// </summary>
        /// <returns>Usage as string representation </returns>
        public abstract string GetUsage();

        /// <summary>
        ///     Parses arguments into its public members
        /// </summary>
        /// <param name="arguments">Arguments associated with the command</param>
        /// <returns>
        ///     Returns true if all arguments could be read, else false; based on count of arguments read successfully.
        /// </returns>
        public virtual bool Parse(string[] arguments)
        {
            // The default accepts only commands with no arguments; commands that take arguments
            // override this and store them in public members before Execute.
            return arguments.Length == 0;
        }
    }
}
