/*
 * Bundles one content view model manager per content kind behind a single disposable pool with one
 * Loaded promise. Shells appear as a general manager and as four category managers for attack,
 * support, aether and trick shells, all typed to IShellContentViewModel.
 */
using Dalvevio.Core.Compatibility.Promises;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
    public interface IContentViewModelPool: IDisposable {
        /// <summary>
        /// Unlike the managers' IPromise, this exposes the concrete Promise type.
        /// </summary>
        Promise<Nothing> Loaded { get; }
        IContentViewModelManager<IMasterImageContentViewModel> MasterImages { get; }
        IContentViewModelManager<IShellContentViewModel> Shells { get; }
        IContentViewModelManager<IShipContentViewModel> Ships { get; }
        IContentViewModelManager<ICharacterContentViewModel> Characters { get; }
        IContentViewModelManager<IShellContentViewModel> AttackShells { get; }
        IContentViewModelManager<IShellContentViewModel> SupportShells { get; }
        IContentViewModelManager<IShellContentViewModel> AetherShells { get; }
        IContentViewModelManager<IShellContentViewModel> TrickShells { get; }
	}
}
