/*
 * Carries a faction's icon, name and description as settable strings.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IFactionContentViewModel {
        string Icon { get; set; }
        string Name { get; set; }
        string Description { get; set; }
    }
}
