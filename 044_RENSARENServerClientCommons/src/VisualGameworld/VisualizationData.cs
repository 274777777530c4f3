/*
 * Holds the movement speed and the activity, death and aether timeline names used to visualize an
 * agent; only this assembly can set them.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class VisualizationData : IVisualizationData
    {
        public float MovementSpeed { get; internal set; }
        public string VisualActivity { get; internal set; }
        public string DeathTimeline { get; internal set; }
        public string AetherTimeline { get; internal set; }

        public override string ToString()
        {
            // Prints only the speed and the visual activity, the latter labelled
            // IntroVisualActivity. The float is formatted with the current culture, so 2.5 may
            // appear as "2,5".
            return string.Format( "MovementSpeed: {0}\n  IntroVisualActivity: {1}", MovementSpeed, VisualActivity );
        }
    }
}
