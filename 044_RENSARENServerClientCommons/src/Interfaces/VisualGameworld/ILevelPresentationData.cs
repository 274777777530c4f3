/*
 * Holds a settable icon and text for the next upcoming level display.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ILevelPresentationData {

        string NextUpcomingIcon { get; set; }

        string NextUpcomingText { get; set; }

    }
}
