/*
 * Lists an affliction's modification texts in the item info panel. Setup runs once from the
 * constructor. It clears the mod marker text and creates one entry for each text line of each
 * modification, prefixed "+ " with the bonus color or "- " with the malus color. It then parents
 * the entries under the modification group and forces an immediate layout rebuild. Nothing is
 * bound, so the list does not follow later view-model changes; Dispose destroys every entry that
 * was created.
 */
using System;
using System.Collections.Generic;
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
    public class ItemMainAffliction : IDisposable
    {
        private IGameworldInstance mGameworldInstance;
        private ISelection mSelection;
        private readonly IAfflictionViewModel mViewModel;
        private readonly ItemInfoPanelView mView;

        /// <summary>
        /// Every entry created in Setup, kept so Dispose can destroy it. The constructor always
        /// runs Setup, so the list exists before Dispose can be called.
        /// </summary>
        private List<ItemInfoModificationEntryView> mModificationEntryViews;

        public ItemMainAffliction(ItemInfoPanelView view, IAfflictionViewModel viewModel, IGameworldInstance instance, ISelection selection)
        {
            mGameworldInstance = instance;
            mSelection = selection;
            mView = view;
            mViewModel = viewModel;

            Setup();
        }


        public void Dispose()
        {
            foreach (var entryView in mModificationEntryViews)
            {
                UnityEngine.Object.Destroy(entryView.gameObject);
            }

            mModificationEntryViews.Clear();
        }

        private void Setup()
        {
            mView.ModText.Text = "";

            // If it has modification text we add it here
            mModificationEntryViews = new List<ItemInfoModificationEntryView>();
            foreach (var modificationText in mViewModel.ModificationText)
            {
                // A single modification can carry several text keys, and each becomes its own
                // entry.
                foreach (var txt in modificationText.Text)
                {
                    var modificationEntryView = new ItemInfoModificationEntryView();

                    var prefix = modificationText.IsBonus ? "+ " : "- ";
                    modificationEntryView.Text.Text = prefix + LocalizationManager.Translate(txt);
                    var color = modificationText.IsBonus ? ColorManager.Scheme.ItemInfoBonusText : ColorManager.Scheme.ItemInfoMalusText;
                    modificationEntryView.Text.Color = ColorManager.Get(color);

                    modificationEntryView.gameObject.transform.SetParent(mView.ModificationGroup, false);
                    mModificationEntryViews.Add(modificationEntryView);
                }
            }

            // Rebuilds the whole panel now instead of at the next canvas update, so the tooltip's
            // size already includes the new entries.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.GetComponent<RectTransform>());
        }
    }
}
