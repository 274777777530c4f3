/*
 * Extends content items with the shell's skill, description, a flag to hide it when not owned, and
 * an observable for permanent ownership.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IShellContentViewModel : IContentViewModel {
        ISkillContentViewModel Skill { get; }
        string Description { get; }
        bool HideIfNotOwned { get; }
        IObservableValue<bool> OwnedPermanently { get; }
	}
}
