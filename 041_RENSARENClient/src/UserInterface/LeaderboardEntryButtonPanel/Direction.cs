/*
 * Enum with two values, Up and Down, in the leaderboard entry button panel namespace.
 */
namespace RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel
{
    public enum Direction
    {
        Up,
        Down
    }
}
