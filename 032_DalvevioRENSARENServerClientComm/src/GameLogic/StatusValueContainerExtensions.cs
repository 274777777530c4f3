namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    /// <summary>
    /// Counts are stored as floats and truncated to int; a missing value gives 0.
    /// </summary>
    public static class StatusValueContainerExtensions
    {
        public static int GetMovementActions(
            this StatusValueContainer self)
        {
            return
                (int)self.GetByIdOrReturnDefault(
                    458755, 0f);
        }

        public static int GetStandardActions(
            this StatusValueContainer self)
        {
            return
                (int)self.GetByIdOrReturnDefault(
                    458754, 0f);
        }
    }
}
