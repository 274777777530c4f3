/*
 * Builds one row of the passive bonus list. PassiveBonusController takes a bonus type, an icon
 * path and a value, and fills the PassiveBonusPanel it is given with a translated label, a signed
 * suffix, an icon and a colour. It then attaches that panel under the parent transform.
 * PassiveBonusPanel owns a PassiveBonusPanelView it creates itself and exposes that view's icon,
 * text and game object. Disposing the controller detaches and destroys the panel, so the panel
 * cannot be used afterwards.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Skillbar
{
    internal class PassiveBonusController : IDisposable
    {
        public PassiveBonusController(PassiveBonusType type, string icon, int value, PassiveBonusPanel panel, RectTransform parent)
        {
            mPanel = panel;
            mPanel.SetParent(parent);
            var name = "";
            switch (type)
            {
                case PassiveBonusType.HitChance:
                    name = "PassiveBonus.HitChance";
                    break;
                case PassiveBonusType.CritChance:
                    name = "PassiveBonus.CritChance";
                    break;
                case PassiveBonusType.Recoil:
                    name = "PassiveBonus.Recoil";
                    break;
                case PassiveBonusType.NightPenalty:
                    name = "PassiveBonus.NightPenalty";
                    break;
                case PassiveBonusType.Damage:
                    name = "PassiveBonus.DamageBonus";
                    break;
                case PassiveBonusType.PotentialStealthKill:
                    name = "PassiveBonus.PotentialStealthKill";
                    break;
                case PassiveBonusType.MeleeOverwatch:
                    name = "PassiveBonus.MeleeOverwatch";
                    break;
                case PassiveBonusType.Retaliate:
                    name = "PassiveBonus.Retaliate";
                    break;
            }
            // Damage is shown as a plain number and every other type as a percentage: Damage 3
            // gives " +3", and HitChance -5 gives " -5%".
            if (type == PassiveBonusType.Damage)
                SetNameNumber(name, value);
            else
                SetNamePercent(name, value);
            SetIcon(icon);
            // Recoil uses the colours the other way round, because a lower recoil is the
            // favourable case: Recoil -10 gets CTHBonus, while HitChance -10 gets Afflictions. A
            // value of 0 takes the non-negative branch in both.
            if (type != PassiveBonusType.Recoil)
                SetColor(value < 0 ? ColorManager.Get(ColorManager.Scheme.Afflictions) : ColorManager.Get(ColorManager.Scheme.CTHBonus));
            else
                SetColor(value < 0 ? ColorManager.Get(ColorManager.Scheme.CTHBonus) : ColorManager.Get(ColorManager.Scheme.Afflictions));
        }

        public void Dispose()
        {
            // Detaching first takes the row out of its parent at once, because Unity's Destroy
            // only removes the object at the end of the frame.
            mPanel.SetParent(null);
            mPanel.Dispose();
        }

        private void SetIcon(string iconPath)
        {
            var localResourceLoader = new LocalResourceLoader();

            // A null or empty path clears the sprite, so an icon from earlier use of the panel is
            // not left showing.
            if (!string.IsNullOrEmpty(iconPath))
            {
                mPanel.Icon.sprite = localResourceLoader.LoadResource<Sprite>(iconPath);
                return;
            }
            mPanel.Icon.sprite = null;
        }

        private void SetNamePercent(string name, int value)
        {
            mPanel.Name.Text = LocalizationManager.Translate(name);

            // A positive value gets an explicit plus sign, and a negative value already carries
            // its minus from formatting. Zero adds no suffix, so only the translated name remains.
            if (value > 0)
                mPanel.Name.Text += string.Format(" +{0}%", value);
            else if (value < 0)
                mPanel.Name.Text += string.Format(" {0}%", value);
        }

        private void SetNameNumber(string name, int value)
        {
            mPanel.Name.Text = LocalizationManager.Translate(name);
            if (value > 0)
                mPanel.Name.Text += string.Format(" +{0}", value);
            else if (value < 0)
                mPanel.Name.Text += string.Format(" {0}", value);
        }

        private void SetColor(Color color)
        {
            // Text and icon share one colour, so the whole row reads as a bonus or as an
            // affliction.
            mPanel.Name.Color = color;
            mPanel.Icon.color = color;
        }
        private readonly PassiveBonusPanel mPanel;
    }

    public class PassiveBonusPanel : IDisposable
    {
        public PassiveBonusPanel()
        {
            mView = new PassiveBonusPanelView();
        }

        public Image Icon { get { return mView.PerkIcon; } }
        public GameObject GameObject { get { return mView.gameObject; } }
        public ITextMeshProUGUIAccess Name { get { return mView.PassiveBonusText; } }
        public void SetParent(Transform parent)
        {
            // Passing false for worldPositionStays keeps the view's local layout values instead of
            // preserving its world position under the new parent.
            GameObject.transform.SetParent(parent, false);
        }

        public void SetActive(bool active)
        {
            GameObject.SetActive(active);
        }

        public void Dispose()
        {
            // Clearing mView makes a second Dispose do nothing. After disposal, Icon, Name and
            // GameObject no longer have a view to read from.
            if (mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }
        }

        private PassiveBonusPanelView mView;
    }
}
