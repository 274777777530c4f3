/*
 * Command run against a command context; unlike ICommand it carries no agent id and no trace text.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldCommand
    {
        void Execute( ICommandContext context );
    }
}
