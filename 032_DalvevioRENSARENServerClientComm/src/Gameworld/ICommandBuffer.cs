/*
 * Gathers agent commands and gameworld commands, then bundles them into one CommandPacket;
 * HasCommands tells whether the buffer holds any.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICommandBuffer
    {
        void AddCommand(ICommand command);

        void AddCommand(IGameworldCommand command);

        CommandPacket BundleCommands();

        bool HasCommands { get; }
    }
}
