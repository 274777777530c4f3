/*
 * Extends content items with the package contents and a description as strings.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IShellPackageContentViewModel : IContentViewModel {
        string PackageContent { get; }
        string Description { get; }
	}
}
