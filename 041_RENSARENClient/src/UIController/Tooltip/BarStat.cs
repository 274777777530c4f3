/*
 * Draws a four-point bar for an item stat. The stage that a StatsMap gives for the current value
 * fills points 1 up to that stage. When the current value differs from the template value, the
 * title is tinted and so are the points gained over the template's stage. The row is parented
 * under the given RectTransform on construction and destroyed by Dispose.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class BarStat : IDisposable
    {
        readonly ItemInfoStatEntryView mView;

        public BarStat(RectTransform parent, string title, string valueString, float currentValue, float templateValue, StatsMap map)
        {
            mView = new ItemInfoStatEntryView();
            mView.Title.Text = LocalizationManager.Translate(title);
            mView.Value.Text = valueString;
            var pointEntry = mView.StatPointEntry;
            pointEntry.gameObject.SetActive(false);

            Color color = UserInterface.Setup.ColorManager.Get(UserInterface.Setup.ColorManager.Scheme.ItemInfoBuffedStat);

            // Written as two comparisons, so equal values, and NaN, count as unchanged.
            bool differsFromTemplate = currentValue > templateValue || currentValue < templateValue;
            if(differsFromTemplate)
            {
                mView.Title.Color = color;
            }

            var statMapEntry = map.FindEntry(currentValue);
            var statMapTemplateEntry = map.FindEntry(templateValue);

            
            // Points are numbered 1 to 4. A stage of 0 leaves every fill hidden and a stage of 4
            // fills all of them. With no map entry for the current value, all four points keep
            // their default fill.
            for (int i = 1; i < 5; i++)
            {
                var pointEntryClone = new ItemInfoStatEntryView.StatPointEntryView(pointEntry.CloneAndActivate());
                pointEntryClone.Icon.gameObject.SetActive(false);
                if (statMapEntry != null)
                {
                    if (statMapEntry.Stage < i)
                    {
                        pointEntryClone.Fill.gameObject.SetActive(false);
                    }

                    if (differsFromTemplate)
                    {
                        // Tints the points above the template stage up to the current stage; when
                        // both share a stage, that single point is tinted. Example: template stage
                        // 2 and current stage 4 tint points 3 and 4, while current stage 1 under
                        // template stage 3 tints none.
                        if ((i > statMapTemplateEntry.Stage && i <= statMapEntry.Stage) || (i == statMapTemplateEntry.Stage && i == statMapEntry.Stage))
                        {
                            pointEntryClone.Fill.color = color;
                            pointEntryClone.Image.color = color;
                        }
                    }
                }
                pointEntryClone.gameObject.transform.SetParent(pointEntry.gameObject.transform.parent, false);
            }
            mView.gameObject.transform.SetParent(parent, false);
        }

        public void Dispose()
        {
            if (mView != null && mView.gameObject != null)
            {
                GameObject.Destroy(mView.gameObject);
            }
        }
    }
}
