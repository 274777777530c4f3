/*
 * Names a shell category and gives the colour it is shown in.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IShellCategoryContentViewModel {
        string Name { get; }
        Color Color { get; }
	}
}
