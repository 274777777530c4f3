using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    /// <summary>
    /// The ids of the status values an agent carries, as the status value operations take them.
    /// They are the StatusValue ids of GameLogicIDs.Gameplay.
    /// </summary>
    public static class StatusValueDefinitions
    {
        public const ulong Health = GameLogicIDs.Gameplay.StatusValueHealth;
        public const ulong StandardActions = GameLogicIDs.Gameplay.StatusValueStandardActions;
        public const ulong MovementActions = GameLogicIDs.Gameplay.StatusValueMovementActions;
        public const ulong Aether = GameLogicIDs.Gameplay.StatusValueAether;
    }
}
