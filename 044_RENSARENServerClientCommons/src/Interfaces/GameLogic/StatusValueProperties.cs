namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    /// <summary>
    /// The status values an agent carries, one class each, with the id to look it up by in a
    /// status value container.
    /// </summary>
    public static class StatusValueProperties
    {
        public static class Health
        {
            public const ulong ID = StatusValueDefinitions.Health;
        }

        public static class StandardActions
        {
            public const ulong ID = StatusValueDefinitions.StandardActions;
        }

        public static class MovementActions
        {
            public const ulong ID = StatusValueDefinitions.MovementActions;
        }
    }
}
