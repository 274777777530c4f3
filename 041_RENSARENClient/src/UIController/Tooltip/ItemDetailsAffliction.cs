/*
 * Tooltip page for an affliction that shows only its translated description, as one text row under
 * the panel's first stat anchor. The base Dispose destroys that row.
 */
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine.UI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Setup;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsAffliction : AnItemDetailsPage
    {
        private IAfflictionViewModel mViewModel;
        private ItemInfoPanelView mView;

        public ItemDetailsAffliction(ItemInfoPanelView view, IAfflictionViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;

            Setup();
        }

        /// <summary>
        /// Runs once from the constructor. The description is read at that moment and is not
        /// refreshed later.
        /// </summary>
        private void Setup()
        {
            CreateText(mView.AnchorStat_01, mViewModel.Description);
        }
    }
}
