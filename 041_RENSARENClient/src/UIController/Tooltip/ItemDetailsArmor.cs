/*
 * Shows an armor item's tooltip stats: an upgrade-slot entry and the description are set up once,
 * and the protection, reliability and extension-slot entries are rebuilt whenever the matching
 * view-model value changes. The constructor runs Setup and then Bind. Each bound handler first
 * removes the entry it built last time, so each anchor holds at most one entry of its kind.
 * Protection is scaled by the item's current durability, and reliability and extension slots are
 * compared with template values. Dispose releases the two bars, then the bindings, then the base
 * page.
 */
using System;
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
    public class ItemDetailsArmor : AnItemDetailsPage
    {
        /// <summary>
        /// Owns the view-model subscriptions; Bind clears it before adding handlers, and Dispose
        /// releases it.
        /// </summary>
        private BindingRepository mBindings;

        private ItemInfoPanelView mView;

        private IInventoryItemArmorViewModel mViewModel;


        /// <summary>
        /// Current bar entries. Each is replaced by its handler on every update and kept here so
        /// the previous one can be disposed first.
        /// </summary>
        private DegradeBarStat mProtection;
        private BarStat mReliability;

        private ItemInfoStatTextEntryView mExtenionSlotStat;

        public ItemDetailsArmor(ItemInfoPanelView view, IInventoryItemArmorViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            mBindings = new BindingRepository();

            Setup();
            Bind();
        }

        private void Setup()
        {
            CreateUpgradeStat(mView.AnchorStat_06, "ItemInfo.Stats.Upgrades", mViewModel.UpgradeSlots);
            CreateText(mView.AnchorStat_03, mViewModel.Description);
        }

        private void Bind()
        {
            mBindings.Clear();

            mBindings.Bind<float>(mViewModel.Protection, OnProtection);
            mBindings.Bind<float>(mViewModel.Reliability, OnReliability);

            mBindings.Bind<float>(mViewModel.ExtensionSlots, OnExtensionSlots);

            mBindings.Initialize();
        }

        private void OnExtensionSlots(float value)
        {
            // The float is truncated, so 2.9 becomes 2 slots.
            int numberOfExtensionSlots = (int)value;

            //Remove the old one.
            DestroyStat(mExtenionSlotStat?.gameObject);

            // A count above the template marks the slots as modded. For example, template 1 and
            // value 2 colors both title and number as buffed; equal or fewer slots keep the
            // default colors.
            bool modded = numberOfExtensionSlots > mViewModel.TemplateExtensionSlots;

            mExtenionSlotStat = CreateTextStat(mView.AnchorStat_05, "ItemInfo.Stats.ExtensionSlots", numberOfExtensionSlots.ToString(), false);
            if (modded)
            {
                mExtenionSlotStat.Title.Color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
                mExtenionSlotStat.Text.Color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
            }
        }

        private void OnReliability(float reliability)
        {
            mReliability?.Dispose();

            // Done this way for serverside mods that return reliability > 1
            if (reliability > 1)
            {
                reliability = 1;
            }

            // Example: reliability 0.95 gives 100 - 95 = 5, and "{0:#0}" prints it rounded to a
            // whole number with no decimals.
            var value = string.Format("{0:#0}", 100 - (reliability * 100));
            // The clamped reliability fills the bar and is compared with the template value
            // through the reliability map, while the text shows the derived number.
            mReliability = new BarStat(mView.AnchorStat_01, "ItemInfo.Stats.Reliability", value, reliability, mViewModel.TemplateReliability, ItemInfoStatsMapper.ReliabilityMap);
        }

        /// <summary>
        /// Scales protection by current durability and rounds up: protection 10 at durability 0.45
        /// gives 4.5, shown as 5. Durability is read here rather than bound, so this runs again
        /// only when protection changes.
        /// </summary>
        private void OnProtection(float protection)
        {
            mProtection?.Dispose();

            //Done this way for quest reward armor
            float temp = (float)Math.Ceiling(protection * mViewModel.Durability.Value);

            // Stays 0 when the view model is not also an inventory item view model, since only
            // that interface exposes a durability state.
            int currentDurabilityState = 0;

            IInventoryItemViewModel invViewModel = mViewModel as IInventoryItemViewModel;
            if (invViewModel != null)
            {
                currentDurabilityState = invViewModel.DurabilityState.Value;
            }

            mProtection = new DegradeBarStat(mView.AnchorStat_02,
                "ItemInfo.Stats.Protection", 
                temp,
                mViewModel.TemplateProtection, 
                ItemInfoStatsMapper.ProtectionMap,
                currentDurabilityState);
        }

        public override void Dispose()
        {

            mReliability.Dispose();
            mProtection.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }
    }
}
