/*
 * Shows a firearm's tooltip stats. Setup builds the parts that do not follow bound values: range
 * indicators, ammo entry, upgrade slots and description. Bind then subscribes handlers for
 * magazine size, aim bonus, reliability, maximum damage and penetration; each bar handler disposes
 * its previous bar and builds a new one at a fixed anchor. Setup has to run before Bind because
 * OnMagazineSize writes into the ammo entry that Setup creates. Dispose tears down the four bars,
 * destroys the ammo and range views, and releases the bindings before the base page.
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
using System.Globalization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using RENSAREN.Client.Visualization.Effects;
using Dalvevio.Events;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsFirearm : AnItemDetailsPage
    {
        private ItemInfoPanelView mView;

        private IInventoryItemFirearmViewModel mViewModel;
        /// <summary>
        /// Holds the view-model subscriptions; cleared in Bind and disposed in Dispose.
        /// </summary>
        private BindingRepository mBindings;

        /// <summary>
        /// Created once in Setup and kept until Dispose. The magazine handler only rewrites the
        /// ammo entry's text and colors instead of replacing it.
        /// </summary>
        private ItemInfoStatAmmoEntryView mAmmoStatView;
        private ItemInfoStatRangeEntryView mRangeStatView;

        /// <summary>
        /// Bar entries replaced by their handlers on each value change, so each can be disposed
        /// before its successor is built.
        /// </summary>
        private BarStat mReliability;
        private BarStat mAimingBonus;
        private BarStat mDamage;
        private BarStat mPenetration;

        public ItemDetailsFirearm(ItemInfoPanelView view, IInventoryItemFirearmViewModel viewModel)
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

            mBindings.Bind<float>(mViewModel.CurrentMagazineSize, OnMagazineSize);
            mBindings.Bind<float>(mViewModel.CurrentAimBonus, OnAimBonus);
            mBindings.Bind<float>(mViewModel.CurrentReliability, OnReliability);
            mBindings.Bind<float>(mViewModel.CurrentMaxDamage, OnDamage);
            mBindings.Bind<float>(mViewModel.CurrentPenetration, OnPenetration);

            mBindings.Initialize();
        }

        private void OnPenetration(float penetration)
        {
            mPenetration?.Dispose();

            var valueString = string.Format("{0}", mViewModel.CurrentPenetration.Value);

            mPenetration = new BarStat(mView.AnchorStat_06, "ItemInfo.Stats.Penetration", valueString, penetration, mViewModel.TemplatePenetration, ItemInfoStatsMapper.PenetrationMap);
        }

        /// <summary>
        /// The text always shows the template damage range, so min 20 and max 35 give "20-35". The
        /// bar fill uses the current maximum damage measured against the template maximum.
        /// </summary>
        private void OnDamage(float damage)
        {
            mDamage?.Dispose();

            var valueString = string.Format("{0}-{1}",
                 mViewModel.TemplateMinDamage,
                 mViewModel.TemplateMaxDamage);

            mDamage = new BarStat(mView.AnchorStat_02, "ItemInfo.Stats.Damage", valueString, damage, mViewModel.TemplateMaxDamage, ItemInfoStatsMapper.DamageMap);
        }

        private void OnReliability(float reliability)
        {
            mReliability?.Dispose();

            var reliabilityValueString = string.Format("{0:#0}", 10 - (reliability * 100));
            mReliability = new BarStat(mView.AnchorStat_01, "ItemInfo.Stats.Reliability", reliabilityValueString, reliability, mViewModel.TemplateReliability, ItemInfoStatsMapper.ReliabilityMap);
        }

        private void OnAimBonus(float aimingBonus)
        {
            mAimingBonus?.Dispose();

            // The aim bonus arrives as a fraction: 0.15 prints as "15%", rounded to a whole
            // number.
            var aimingBonusString = string.Format("{0:#0}%", aimingBonus * 100);
            mAimingBonus = new BarStat(mView.AnchorStat_03, "ItemInfo.Stats.AimBonus", aimingBonusString, aimingBonus, mViewModel.TemplateAimBonus, ItemInfoStatsMapper.AimingBonusMap);
        }

        /// <summary>
        /// The invariant culture keeps the decimal separator fixed whatever the system locale, so
        /// 30 prints as "30" and 7.5 as "7.5". The buffed color is applied only when the new size
        /// exceeds the template size.
        /// </summary>
        private void OnMagazineSize(float newSize)
        {
            //Fill the stat
            mAmmoStatView.AmmoAmount.Text = newSize.ToString(CultureInfo.InvariantCulture);

            //If the magazine size is buffed
            if (newSize > mViewModel.TemplateMagazineSize)
            {
                var color = ColorManager.Get(ColorManager.Scheme.ItemInfoBuffedStat);
                mAmmoStatView.AmmoAmount.Color = color;
                mAmmoStatView.AmmoRounds.Color = color;
            }
        }

        /// <summary>
        /// The range and ammo views are kept in fields so Dispose can destroy their game objects.
        /// </summary>
        private void Setup()
        {
            CreateRangeStat(mView.AnchorStat_05);
            CreateAmmoStat(mView.AnchorAmmo);
            CreateUpgradeStat(mView.AnchorStat_07, "ItemInfo.Stats.Upgrades", mViewModel.UpgradeSlots);
            CreateText(mView.AnchorStat_04, mViewModel.Description);
        }

        /// <summary>
        /// Builds the range entry: a translated title, the optimal distance as a number, and one
        /// indicator per value returned by the range mapper. Each indicator is cloned from a hidden
        /// template and styled by its stage.
        /// </summary>
        private void CreateRangeStat(RectTransform parent)
        {
            mRangeStatView = new ItemInfoStatRangeEntryView();
            mRangeStatView.Title.Text = LocalizationManager.Translate("ItemInfo.Stats.Range");

            // Build a list of required indicators
            var indicators = ItemInfoStatsMapper.MapRange(mViewModel.WeaponRange, 4, 30);
            var maxRangeEff = 0;
            float maxRangeEffVal = 0f;
            // find the distance with the best effectiveness
            for (int i = 0; i < 30; ++i)
            {
                var val = mViewModel.WeaponRange.GetRangeFalloff(i);
                if (val > maxRangeEffVal)
                {
                    maxRangeEffVal = val;
                    maxRangeEff = i;
                }
            }
            // The displayed number is the optimal weapon distance truncated to an int, so 12.7
            // displays as 12.
            maxRangeEff = (int)mViewModel.WeaponRange.GetOptimalWeaponDistance();
            mRangeStatView.Value.Text = string.Format("{0}", maxRangeEff);

            // The template indicator is hidden so that only its activated clones appear in the
            // range group.
            mRangeStatView.RangeIndicator.gameObject.SetActive(false);

            for (int i = 0; i < indicators.Count; ++i)
            {
                var indicatorType = indicators[i];

                // Each indicator is a fresh clone; stage values other than 1, 2 or 3 keep the
                // template's sprite and color.
                var indicator = new ItemInfoStatRangeEntryView.RangeIndicatorView(mRangeStatView.RangeIndicator.CloneAndActivate());

                switch (indicatorType)
                {
                    case 2: // RangeMap stage 2: a plain indicator
                        indicator.Image.sprite = null;
                        indicator.Image.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                        break;
                    case 3: // RangeMap stage 3: full
                        indicator.Image.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                        break;
                    case 1: // RangeMap stage 1: empty
                        indicator.Image.sprite = null;
                        indicator.Image.color = new Color(0, 0, 0, 0);
                        break;
                }

                // Passing false keeps the clone's local layout values instead of preserving its
                // world position, which is what UI children under a layout group need.
                indicator.gameObject.transform.SetParent(mRangeStatView.RangeGroup, false);
            }

            mRangeStatView.gameObject.transform.SetParent(parent, false);
        }

        /// <summary>
        /// Fills the caliber and rounds labels with translated text and sets an initial ammo
        /// amount, which OnMagazineSize later overwrites.
        /// </summary>
        private void CreateAmmoStat(RectTransform parent)
        {
            mAmmoStatView = new ItemInfoStatAmmoEntryView();

            mAmmoStatView.Caliber.Text = LocalizationManager.Translate(mViewModel.CaliberName);
            mAmmoStatView.AmmoAmount.Text = mViewModel.CurrentMagazineSize.ToString();
            mAmmoStatView.AmmoRounds.Text = LocalizationManager.Translate("ItemInfo.Stats.Rounds");

            mAmmoStatView.gameObject.transform.SetParent(parent, false);

        }

        private void CreatePenetration(RectTransform parent)
        {
        }

        public override void Dispose()
        {
            mReliability.Dispose();
            mDamage.Dispose();
            mAimingBonus.Dispose();
            mPenetration.Dispose();

            // Unity performs the destroy at the end of the frame; the fields are cleared so the
            // page no longer refers to these views.
            UnityEngine.Object.Destroy(mAmmoStatView.gameObject);
            mAmmoStatView = null;
            UnityEngine.Object.Destroy(mRangeStatView.gameObject);
            mRangeStatView = null;

            mBindings.Dispose();
            base.Dispose();
        }
    }
}
