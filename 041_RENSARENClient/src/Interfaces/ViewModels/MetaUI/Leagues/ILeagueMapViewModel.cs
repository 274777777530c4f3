/*
 * Gives a league map's name and icon as strings.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues {
    public interface ILeagueMapViewModel {
        string Name { get; }
        string Icon { get; }
    }
}
