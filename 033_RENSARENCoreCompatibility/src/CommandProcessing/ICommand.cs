namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public interface ICommand
    {
        /// <summary>
        /// Called only after Parse has returned true on this same instance.
        /// </summary>
        void Execute(ICommandContext context);
        string GetUsage();

        /// <summary>
        /// Parse command-line arguments
        /// </summary>
        /// <param name="arguments">command line arguments</param>
        /// <returns>True if arguments were valid and could be parsed. False otherwise.</returns>
        bool Parse(string[] arguments);
    }
}
