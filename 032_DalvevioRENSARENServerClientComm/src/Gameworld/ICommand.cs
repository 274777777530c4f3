/*
 * Agent command tagged with the acting agent's id, run against a command context, with trace text.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICommand
    {
        int AgentId { get; }

        void Execute( ICommandContext context );

        string CommandTraceInfo { get; }
    }
}
