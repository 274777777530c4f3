/*
 * Tutorial element identified only by an int Id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ITutorialElement {
        int Id { get; }
    }
}
