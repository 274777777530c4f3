/*
 * Fills the tooltip details for an item with no specialised page by placing the item's description
 * text at the first stat anchor. Nothing is bound, so the text reflects the description as it was
 * at construction.
 */
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using RENSAREN.UnityCommons.ResourceLoading;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine.UI;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using RENSAREN.Client.Visualization.Effects;
using Dalvevio.Events;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsDefault : AnItemDetailsPage
    {

        private IInventoryItemViewModel mViewModel;

        private ItemInfoPanelView mView;

        public ItemDetailsDefault(ItemInfoPanelView view, IInventoryItemViewModel viewModel)
        {
            mView = view;
            mViewModel = viewModel;
            Setup();
        }

        /// <summary>
        /// Only one entry is created, and this class has no Dispose override, so cleanup is left to
        /// the base page.
        /// </summary>
        private void Setup()
        {
            CreateText(mView.AnchorStat_01, mViewModel.Description);
        }
    }
}
