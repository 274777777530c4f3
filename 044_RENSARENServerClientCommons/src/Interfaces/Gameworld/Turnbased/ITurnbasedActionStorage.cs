/*
 * Counts stored actions of one GameworldActionType, with Consume and Fill changing that count.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public interface ITurnbasedActionStorage
    {
        int Count { get; }
        GameworldActionType ActionType { get; }
        bool IsActionAvailable { get; }

        void Consume();
        void Fill();
    }
}
