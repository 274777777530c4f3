/*
 * Base for tooltip detail pages that build item info rows from view classes and attach them under
 * anchors of a panel. Each helper creates a row, translates its text through LocalizationManager,
 * parents it to the given RectTransform and records its GameObject in mGameObjects. Dispose
 * destroys every recorded object, and DestroyStat lets a subclass remove a single row early.
 * Sprites come from a resource loader created for each page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Tooltip
{
    public abstract class AnItemDetailsPage : IDisposable
    {
        protected LocalResourceLoader mLocalResourceLoader;

        public AnItemDetailsPage()
        {
            mLocalResourceLoader = new LocalResourceLoader();
        }

        /// <summary>
        /// The title is always translated, and the text is translated unless translateText is
        /// false. The row is returned so the caller can recolour it or later pass its GameObject to
        /// DestroyStat.
        /// </summary>
        protected ItemInfoStatTextEntryView CreateTextStat(RectTransform parent, string title, 
            string text, bool translateText = true)
        {
            var entry = new ItemInfoStatTextEntryView();
            entry.Title.Text = LocalizationManager.Translate(title);
            entry.Text.Text = translateText ? LocalizationManager.Translate(text) : text;
            entry.gameObject.transform.SetParent(parent, false);
            mGameObjects.Add(entry.gameObject);
            return entry;
        }

        /// <summary>
        /// Destroys only rows this page recorded; a null or unrecorded object is ignored. Removing
        /// the row from the list keeps the later Dispose from destroying it again.
        /// </summary>
        protected void DestroyStat(GameObject stat)
        {
            if (stat == null)
            {
                return;
            }

            var trackedStat = mGameObjects.FirstOrDefault(p => p == stat);
            if (trackedStat != null)
            {
                mGameObjects.Remove(trackedStat);
                GameObject.Destroy(trackedStat);
            }
        }

        protected void CreateText(RectTransform parent, string text)
        {
            var entry = new ItemInfoTextEntryView();
            entry.Text.Text = LocalizationManager.Translate(text);
            entry.gameObject.transform.SetParent(parent, false);
            mGameObjects.Add(entry.gameObject);
        }

        /// <summary>
        /// Builds one row whose value is the slot count and which has one point per slot, each
        /// cloned from the row's template point; the template itself stays inactive. Each icon is
        /// loaded from the slot's Watermark. An empty inventory hides the fill; otherwise the fill
        /// is shown, and the icon takes the installed colour when the first stored entity has an
        /// ItemInfoComponent. Example: three slots with one filled give the value 3 and three
        /// icons, one of them filled.
        /// </summary>
        protected void CreateUpgradeStat(RectTransform parent, string title, List<EquipmentSlot> slots)
        {
            var entry = new ItemInfoStatEntryView();
            entry.Title.Text = LocalizationManager.Translate(title);
            entry.Value.Text = slots.Count.ToString();

            var pointEntry = entry.StatPointEntry;
            pointEntry.gameObject.SetActive(false);
            for (int i = 0; i < slots.Count; i++)
            {
                var slot = slots.ElementAt(i);
                var pointClone = new ItemInfoStatEntryView.StatPointEntryView(pointEntry.CloneAndActivate());
                var icon = pointClone.Icon.sprite = mLocalResourceLoader.LoadResource<Sprite>(slot.Watermark);

                if (slot.Inventory.IsEmpty())
                {
                    pointClone.Fill.gameObject.SetActive(false);
                    pointClone.Icon.sprite = icon;
                }
                else
                {
                    pointClone.Fill.gameObject.SetActive(true);

                    KeyValuePair<int, Entity> target = slot.Inventory.FirstOrDefault();
                    ItemInfoComponent info;
                    if (target.Value.TryGetComponent<ItemInfoComponent>(out info))
                    {
                        pointClone.Icon.sprite = icon;
                        pointClone.Icon.color = RENSAREN.Client.UserInterface.Setup.ColorManager.Get(RENSAREN.Client.UserInterface.Setup.ColorManager.Scheme.ItemInfoUpgradeIconInstalled);
                    }
                }
                // Each clone is attached to the template's parent, the same container that holds
                // the template.
                pointClone.gameObject.transform.SetParent(pointEntry.gameObject.transform.parent, false);
            }
            entry.gameObject.transform.SetParent(parent, false);
            mGameObjects.Add(entry.gameObject);
        }

        /// <summary>
        /// Every GameObject the helpers create. Dispose destroys and clears them, and DestroyStat
        /// removes single entries.
        /// </summary>
        protected List<GameObject> mGameObjects = new List<GameObject>();

        public virtual void Dispose()
        {
            foreach (var child in mGameObjects)
            {
                GameObject.Destroy(child);
            }
            mGameObjects.Clear();
        }
    }
}
