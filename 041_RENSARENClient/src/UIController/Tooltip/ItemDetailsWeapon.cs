/*
 * Tooltip page for a weapon. It shows a damage bar under the first anchor, rebuilt whenever the
 * current minimum or maximum damage changes, and the description under the second anchor. The bar
 * is not in the base list, so Dispose destroys it directly.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsWeapon : AnItemDetailsPage
    {
        private BarStat mDamage;
        private ItemInfoPanelView mView;
        private IInventoryItemWeaponViewModel mViewModel;
        private BindingRepository mBindings;

        public ItemDetailsWeapon(ItemInfoPanelView view, IInventoryItemWeaponViewModel viewModel)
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
            mBindings.Bind(mViewModel.CurrentMaxDamage, OnDamage);
            mBindings.Bind(mViewModel.CurrentMinDamage, OnDamage);
            mBindings.Initialize();
        }

        /// <summary>
        /// Both bindings call here, so the bar shows whichever value arrived last, compared against
        /// the template maximum. The label shows the template range: 3 and 6 give 3-6, and equal
        /// values give just 3.
        /// </summary>
        private void OnDamage(float damage)
        {
            mDamage?.Dispose();

            string valueString = mViewModel.TemplateMinDamage < mViewModel.TemplateMaxDamage 
                ? $"{mViewModel.TemplateMinDamage}-{mViewModel.TemplateMaxDamage}" 
                : $"{mViewModel.TemplateMinDamage}";

            mDamage = new BarStat(
                mView.AnchorStat_01,
                "ItemInfo.Stats.Damage",
                valueString,
                damage,
                mViewModel.TemplateMaxDamage,
                ItemInfoStatsMapper.DamageMap);
        }

        private void Setup()
        {       
            CreateText(mView.AnchorStat_02, mViewModel.Description);
        }

        public override void Dispose()
        {
            mBindings.Clear();
            mDamage?.Dispose();
            base.Dispose();
        }
    }
}
