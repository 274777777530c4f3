using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    /// <summary>
    ///     Extensions for <see cref="IActionSystem"/>
    /// </summary>
    public static class ActionSystemExtensions
    {
        #region Methods

        /// <summary>
        ///     Checks whether the specified entity has remaining actions.
        /// </summary>
        /// <param name="entity">The concerned entity.</param>
        /// <returns>true if there remaining actions; otherwise, false</returns>
        public static bool HasRemainingActions(this IActionSystem actionSystem, Entity entity)
        {
            var hasRemainingStandardAction = actionSystem.IsActionAvailable(entity, NeededActions.StandardAction);
            // Worked example: a value of 3 or more counts as one full-round action; 2.9 gives
            // 0.97, which counts as none.
            var hasRemainingFullRoundActions = entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Rage, 0f) / 3f >= 1f;
            var hasRemainingMovementsAction = actionSystem.IsActionAvailable(entity, NeededActions.MovementAction);

            return hasRemainingStandardAction || hasRemainingFullRoundActions || hasRemainingMovementsAction;
        }

        #endregion
    }
}
