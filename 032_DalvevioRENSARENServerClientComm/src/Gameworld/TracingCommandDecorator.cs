/*
 * Wraps an agent command so that running it also logs it. The decorator keeps the wrapped
 * command's agent id, adds " (Traced)" to its trace info, and writes the original trace info to
 * the default logger at info level before delegating execution.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class TracingCommandDecorator : ICommand
    {
        private readonly AnAgentCommand mDecoratedCommand;

        public TracingCommandDecorator(AnAgentCommand decoratedCommand)
        {
            mDecoratedCommand = decoratedCommand;
        }

        public int AgentId
        {
            get { return mDecoratedCommand.AgentId; }
        }

        public string CommandTraceInfo
        {
            get { return mDecoratedCommand.CommandTraceInfo + " (Traced)"; }
        }

        public void Execute(ICommandContext context)
        {
            // The log entry comes before execution, so it is written even if the command then
            // throws.
            Logger.Default.Info("{0}", mDecoratedCommand.CommandTraceInfo);
            mDecoratedCommand.Execute(context);
        }
    }
}
