/*
 * Reads action counts from a status container as whole numbers.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class StatusValueContainerExtensions
    {
        public static int GetMovementActions(
            this StatusValueContainer self)
        {
            // A missing value yields 0. The float is cast to int, so any fraction is truncated
            // toward zero; for example, 2.9 becomes 2.
            return
                (int)self.GetByIdOrReturnDefault(
                    GameLogicIDs.AgentStatusValues.MovementActions, 0f);
        }

        public static int GetStandardActions(
            this StatusValueContainer self)
        {
            return
                (int)self.GetByIdOrReturnDefault(
                    GameLogicIDs.AgentStatusValues.StandardActions, 0f);
        }
    }
}
