/*
 * Shows an item's extension slot count and its description in a tooltip. The count comes from a
 * bound observable: each update destroys the previous row and builds a new one, which is tinted
 * when the count is above the template's count. The description is written once into the second
 * anchor.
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
    public class ItemDetailsAdditionalSlots : AnItemDetailsPage
    {
        private ItemInfoPanelView mView;
        private IInventoryItemAdditionalSlotsViewModel mViewModel;

        BindingRepository mBindings;
        private ItemInfoStatTextEntryView mExtenionSlotStat;

        public ItemDetailsAdditionalSlots(ItemInfoPanelView view, IInventoryItemAdditionalSlotsViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            mBindings = new BindingRepository();

            Setup();
            Bind();
        }

        private void Bind()
        {
            mBindings.Clear();
            mBindings.Bind(mViewModel.ExtensionSlots, OnExtensionSlots);
            mBindings.Initialize();
        }

        /// <summary>
        /// The float is truncated to an int, so 2.9 shows as 2. The old row is removed first so
        /// repeated updates leave only one row; on the first call the stat is null, so DestroyStat
        /// receives null and returns. Example: template 2 and value 3 give a tinted 3, while value
        /// 2 stays untinted.
        /// </summary>
        private void OnExtensionSlots(float value)
        {
            int extensionSlot = (int)value;

            DestroyStat(mExtenionSlotStat?.gameObject);
            bool buf = extensionSlot > mViewModel.TemplateExtensionSlots;
            mExtenionSlotStat = CreateTextStat(mView.AnchorStat_01, "ItemInfo.Stats.ExtensionSlots", extensionSlot.ToString(), translateText: false);
            if (buf)
            {
                mExtenionSlotStat.Title.Color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
                mExtenionSlotStat.Text.Color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
            }
        }

        private void Setup()
        {          
            CreateText(mView.AnchorStat_02, mViewModel.Description);
        }

        /// <summary>
        /// CreateTextStat recorded the current count row in mGameObjects, so base.Dispose destroys
        /// it after the bindings are cleared.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Clear();
            base.Dispose();
        }
    }
}
