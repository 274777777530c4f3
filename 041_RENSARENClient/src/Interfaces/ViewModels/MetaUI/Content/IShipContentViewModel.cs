/*
 * Extends skinnable content with ship hitpoints, faction and texts; unlike characters it declares
 * no skills or movement range.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IShipContentViewModel : ISkinnableContentViewModel {
        int Hitpoints { get; }
        IFactionContentViewModel Faction { get; }
        string LongDescription { get; }
        string Statement { get; }
        string Role { get; }
    }
}
