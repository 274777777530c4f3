/*
 * One slot in the turn order, with its player, current agent, id and scripted turn context.
 * IsEmpty reports whether it holds an agent.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public interface ITurnSlot
    {
        bool IsEmpty { get; }
        IPlayerInfo PlayerInfo { get; }
        Agent Agent { get; }
        int ID { get; }
        ITurnSlotContext ScriptedTurnSlotContext { get; }
    }
}
