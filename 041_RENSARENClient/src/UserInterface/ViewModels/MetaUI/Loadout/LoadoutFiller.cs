/*
 * Turns the ship, shells and characters held by a loadout view model into the matching content
 * view models from a pool, matching on game logic id against template or shell ids. The loadout is
 * fixed at construction, but the pool only arrives through Initialize, which must be called before
 * any getter; otherwise each getter throws InvalidOperationException. Entries with no match in the
 * pool are dropped, or give null in the case of the ship.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout
{
    public class LoadoutFiller : ILoadoutFiller
    {
        private readonly RENSAREN.Client.Interfaces.ViewModels.MetaUI.ILoadoutViewModel mLoadoutViewModel;
        private RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModelPool mContentViewModelPool;
        /// <summary>
        /// Set only by Initialize; it guards the getters because mContentViewModelPool is null
        /// until then.
        /// </summary>
        private bool mInitialized;

        public LoadoutFiller(RENSAREN.Client.Interfaces.ViewModels.MetaUI.ILoadoutViewModel loadoutViewModel)
        {
            mLoadoutViewModel = loadoutViewModel;
        }

        public void Initialize(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModelPool contentViewModelPool)
        {
            mContentViewModelPool = contentViewModelPool;
            mInitialized = true;
        }

        public RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShipContentViewModel GetShip()
        {
            if (!mInitialized) throw new InvalidOperationException("LoadoutFiller has not been initialized!");

            // With no ship selected this returns null without touching the pool; a ship whose
            // TemplateId has no pool entry also gives null.
            return mLoadoutViewModel.Ship.Value != null
                ? mContentViewModelPool.Ships.ViewModels.FirstOrDefaultAotCompatible(a => a.GameLogicId == mLoadoutViewModel.Ship.Value.TemplateId)
                : null;
        }

        public IEnumerable<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> GetAetherShells()
        {
            if (!mInitialized) throw new InvalidOperationException("LoadoutFiller has not been initialized!");

            var result = new List<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel>();

            var loadoutShellIds = mLoadoutViewModel.Shells.Select(s => s.Id).ToArray();

            //Remove (and warn about) duplicate shells
            var duplicateShellNames = loadoutShellIds.GroupBy(s => s).Where(s => s.Count() > 1).Select(s => s.Key.FindStringNameForGameLogicId()).ToArray();
            if (duplicateShellNames.Any())
                Logger.Warning("Duplicate shells found in loadout, removing following entries: {0}", string.Join(", ", duplicateShellNames));

            // Distinct keeps first-occurrence order, so 5, 7, 5 looks up 5 then 7; ids missing
            // from the pool are skipped without a warning.
            var loadoutShellIdsNoDuplicates = loadoutShellIds.Distinct(new AotCompatibleComparer<ulong>()).ToArray();
            foreach (var loadoutShellIdLocalCopy in loadoutShellIdsNoDuplicates)
            {
                var viewModel = mContentViewModelPool.Shells.ViewModels.FirstOrDefaultAotCompatible(f => f.GameLogicId == loadoutShellIdLocalCopy);
                if (viewModel != null) result.Add(viewModel);
            }

            return result;
        }

        public IEnumerable<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> GetChampions()
        {
            if (!mInitialized) throw new InvalidOperationException("LoadoutFiller has not been initialized!");

            // Unlike shells, characters are not deduplicated, and the query is deferred, so the
            // pool is searched again each time the result is enumerated.
            return mLoadoutViewModel.Characters
                .Select(cd => mContentViewModelPool.Characters.ViewModels.FirstOrDefaultAotCompatible(a => a.GameLogicId == cd.TemplateId))
                .Where(cvm => cvm != null);
        }
    }
}
