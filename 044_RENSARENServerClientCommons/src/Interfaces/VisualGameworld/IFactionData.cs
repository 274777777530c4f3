/*
 * Faction shown with characters and cores; unlike those types, all four properties here are
 * settable.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IFactionData {
        string Icon { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string InternalName { get; set; }
    }
}
