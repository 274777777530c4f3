/*
 * Movement speed and three named visuals: the activity, death and aether timelines.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IVisualizationData {
        float MovementSpeed { get; }
        string VisualActivity { get; }
        string DeathTimeline { get; }
        string AetherTimeline { get; }
    }
}
