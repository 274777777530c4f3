/*
 * Draws a four-point durability bar. Points are filled up to the stage of the template value. When
 * the current value maps to a lower stage, the points between the two stages are tinted with a
 * colour chosen from durabilityState. The value text shows the current value over the template
 * value, with the current part wrapped in a rich-text colour tag of the same scheme.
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
    public class DegradeBarStat : IDisposable
    {
        readonly ItemInfoStatEntryView mView;

        public DegradeBarStat(RectTransform parent, string title, float currentValue, float templateValue, StatsMap map, int durabilityState)
        {
            mView = new ItemInfoStatEntryView();
            mView.Title.Text = LocalizationManager.Translate(title);
            var pointEntry = mView.StatPointEntry;
            pointEntry.gameObject.SetActive(false);

            Color color = UserInterface.Setup.ColorManager.Get(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityOk);
            string hexColor = UserInterface.Setup.ColorManager.GetHexColor(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityOk);

            // Two specific durabilityState values switch to the damaged or the broken scheme. Any
            // other value keeps the OK scheme set above.
            switch (durabilityState)
            {
                case 1441919:
                    color = UserInterface.Setup.ColorManager.Get(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityDamaged);
                    hexColor = UserInterface.Setup.ColorManager.GetHexColor(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityDamaged);
                    break;
                case 1441920:
                    color = UserInterface.Setup.ColorManager.Get(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityBroken);
                    hexColor = UserInterface.Setup.ColorManager.GetHexColor(UserInterface.Setup.ColorManager.Scheme.ItemInfoDurabilityBroken);
                    break;
            }

            // Example: a current value of 35 and a template value of 50 give 35 inside the
            // scheme's colour tag, followed by /50.
            string valueString = $"<color={hexColor}>{currentValue}</color>/{templateValue}";
            mView.Value.Text = valueString;

            var statMapEntry = map.FindEntry(currentValue);
            var statMapTemplateEntry = map.FindEntry(templateValue);

            // A value outside every map entry gives a null lookup, which counts as not lower.
            bool isLower = statMapEntry != null && statMapTemplateEntry != null && statMapEntry.Stage < statMapTemplateEntry.Stage;

            // Unlike BarStat, the fill follows the template stage, so the bar keeps the template's
            // full length and the tint marks the part that was lost.
            for (int i = 1; i < 5; i++)
            {
                var pointEntryClone = new ItemInfoStatEntryView.StatPointEntryView(pointEntry.CloneAndActivate());
                pointEntryClone.Icon.gameObject.SetActive(false);
                // When either value has no map entry, all four points keep their default fill and
                // get no tint.
                if (statMapEntry != null && statMapTemplateEntry != null)
                {
                    if (i > statMapTemplateEntry.Stage)
                    {
                        pointEntryClone.Fill.gameObject.SetActive(false);
                    }

                    if (isLower)
                    {
                        // Example: template stage 4 and current stage 2 fill points 1 to 4 and
                        // tint points 3 and 4.
                        if (i > statMapEntry.Stage && i <= statMapTemplateEntry.Stage)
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
