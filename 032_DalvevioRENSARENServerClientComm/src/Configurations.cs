namespace Dalvevio.RENSAREN.ServerClientCommons
{
    /// <summary>
    /// Settings of the gameworld's systems that the game sets once at start; the systems read
    /// them through Instance.
    /// </summary>
    public class Configurations
    {
        public static Configurations Instance { get; } = new Configurations();

        public ReactionSystemConfiguration ReactionSystem { get; set; } = new ReactionSystemConfiguration();

        public class ReactionSystemConfiguration
        {
            /// <summary>
            /// When set, the reaction system logs every reaction it runs.
            /// </summary>
            public bool InfoLogging { get; set; }
        }
    }
}
