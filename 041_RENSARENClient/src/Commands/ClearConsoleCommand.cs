/*
 * Console command that ignores its context and calls Unity's Debug.ClearDeveloperConsole. It
 * derives from the core ACommand directly, so it runs with any context type.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class ClearConsoleCommand : Core.Compatibility.CommandProcessing.ACommand
    {
        public override void Execute(ICommandContext context)
        {
            UnityEngine.Debug.ClearDeveloperConsole();
        }

        public override string GetUsage()
        {
            return "Usage: ClearConsole";
        }
    }
}
