/*
 * Tooltip page for an item modification. It shows a type row with one icon per slot image the
 * modification fits, followed by the translated description under the second anchor. Both rows are
 * recorded in the base list and destroyed on Dispose.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsModification : AnItemDetailsPage
    {
        private IInventoryItemModificationViewModel mViewModel;
        private ItemInfoPanelView mView;

        public ItemDetailsModification(ItemInfoPanelView view, IInventoryItemModificationViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;

            Setup();
        }

        private void Setup()
        {
            CreateUpgrade(mView.AnchorStat_01, "ItemInfo.Stats.Type", mViewModel.PossibleSlots);
            CreateText(mView.AnchorStat_02, mViewModel.Description);
        }

        /// <summary>
        /// Uses the same row layout as CreateUpgradeStat but works from image paths only. The value
        /// text is left empty, every point's fill is hidden and each icon sprite is loaded from its
        /// path. Example: two paths give two unfilled icons. The template point stays inactive, so
        /// only the clones are visible.
        /// </summary>
        protected void CreateUpgrade(RectTransform parent, string title, List<string> slotImages)
        {
            var entry = new ItemInfoStatEntryView();
            entry.Title.Text = LocalizationManager.Translate(title);
            entry.Value.Text = "";

            var pointEntry = entry.StatPointEntry;
            pointEntry.gameObject.SetActive(false);
            
            var clones = new List<ItemInfoStatEntryView.StatPointEntryView>();
            for (int i = 0; i < slotImages.Count; i++)
            {
                var image = slotImages.ElementAt(i);
                var pointClone = new ItemInfoStatEntryView.StatPointEntryView(pointEntry.CloneAndActivate());
                pointClone.Fill.gameObject.SetActive(false);
                pointClone.Icon.sprite = mLocalResourceLoader.LoadResource<Sprite>(image);
                pointClone.gameObject.transform.SetParent(pointEntry.gameObject.transform.parent, false);
                clones.Add(pointClone);
            }
            entry.gameObject.transform.SetParent(parent, false);
            mGameObjects.Add(entry.gameObject);
        }
    }
}
