/*
 * Builds and keeps current a character panel for one entity's character view model. It shows
 * health, rage, hydration, immune system, natural armor and action points, plus lists of perks,
 * afflictions and status effects. Setup creates the view once. Each Update call clears the earlier
 * bindings and stat controllers, binds the view model's values to the UpdateX methods, and
 * registers one navigable controller per stat and per status entry with the inventory UI manager.
 * Dispose undoes that registration, destroys the view and disposes the bindings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs;
using LocalizationManagment = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine;
using UnityEngine.UI;
using static RENSAREN.Client.UserInterface.CharacterInfoPanelView;

namespace RENSAREN.Client.UIController.Inventory
{
	public class CharacterInfoUiController : IDisposable
	{         
        /// <summary>
        /// Maximum health at which the health bar reaches its full width; larger values are capped
        /// in UpdateHealth.
        /// </summary>
        private const int ABSOLUTE_MAX_HEALTH = 20;
        /// <summary>
        /// Width the health bar's sizeDelta.x has when maximum health equals ABSOLUTE_MAX_HEALTH,
        /// and the largest width it can reach.
        /// </summary>
        private const int MAX_HEALTH_MAX_WIDTH = 140;

        private CharacterInfoPanelView mView;
        private RectTransform mParent;
        /// <summary>
        /// Holds every binding made by Update; it is cleared at the start of each Update and
        /// disposed in Dispose.
        /// </summary>
        private BindingRepository mBindings;
        /// <summary>
        /// Stays null until Update runs, so the UpdateX handlers and AP affliction scan depend on
        /// Update having set it.
        /// </summary>
        private ICharacterViewModel mCharacterViewModel;
        private IInventoryUiManager mInventoryUiManager;
        private CharacterBaseStatUiController mRageController;
	    private CharacterBaseStatViewModel mRageViewModel;
	    private CharacterBaseStatUiController mHealthController;
	    private CharacterBaseStatViewModel mHealthViewModel;
	    private CharacterBaseStatUiController mHydrationController;
	    private CharacterBaseStatViewModel mHydrationViewModel;
	    private CharacterBaseStatUiController mNaturalArmorController;
	    private CharacterBaseStatViewModel mNaturalArmorViewModel;
	    private CharacterBaseStatUiController mAPController;
	    private CharacterBaseStatViewModel mAPViewModel;
	    private CharacterBaseStatUiController mImmuneController;
	    private CharacterBaseStatViewModel mImmuneViewModel;
        /// <summary>
        /// Holds the three active rage bar clones made in Setup; UpdateRage fills them in list
        /// order.
        /// </summary>
        private List<RageBarMaxView> RageBar = new List<RageBarMaxView>();

        public GameObject GameObject => mView.gameObject;

	    /// <summary>
	    /// Setup runs first so the view exists; Update is only called when the entity is an
	    /// IVisualEntity, otherwise the panel stays unbound until a later Update.
	    /// </summary>
	    public CharacterInfoUiController(RectTransform parent, IInventoryUiManager manager, IGenericVisualEntity visualEntity)
	    {
	        mParent = parent;
	        mInventoryUiManager = manager;
            Setup();
            if (visualEntity is IVisualEntity)
                Update(visualEntity as IVisualEntity);
	    }

	    /// <summary>
	    /// Stat controllers are released while the view still exists, then the view object is
	    /// destroyed and finally the bindings are disposed.
	    /// </summary>
	    public void Dispose()
	    {
	        ReleaseStatControllers();

	        if (mView != null)
	        {
                UnityEngine.Object.Destroy(GameObject);
                mView = null;
	        }

            mBindings.Dispose();
	    }

	    /// <summary>
	    /// Each release is null-checked, so calling this repeatedly, as Update and Dispose both do,
	    /// does nothing for controllers already released.
	    /// </summary>
	    private void ReleaseStatControllers()
	    {
	        ReleaseStatController(ref mHealthController);
	        ReleaseStatController(ref mRageController);
	        ReleaseStatController(ref mHydrationController);
	        ReleaseStatController(ref mImmuneController);
	        ReleaseStatController(ref mNaturalArmorController);
	        ReleaseStatController(ref mAPController);
	    }

	    /// <summary>
	    /// Taken by ref so the caller's field is set to null, which makes later releases of the
	    /// same field no-ops.
	    /// </summary>
	    private void ReleaseStatController(ref CharacterBaseStatUiController controller)
	    {
	        if (controller == null)
	            return;
	        // The navigable is removed before disposal so the manager no longer holds a disposed
	        // controller.
	        mInventoryUiManager.RemoveNavigable(controller);
	        controller.Dispose();
	        controller = null;
	    }

	    private void Setup()
	    {
	        mBindings = new BindingRepository();
            mView = new CharacterInfoPanelView();

            // The false argument keeps the view's local layout values instead of preserving its
            // world position under the new parent.
            GameObject.transform.SetParent(mParent, false);

            // The original RageBarMax serves only as a template and is hidden; the three clones
            // below are the visible rage segments.
            mView.RageBarMax.Highlight.gameObject.SetActive(false);
            mView.RageBarMax.gameObject.SetActive(false);

	        GameObject newRageBar = mView.RageBarMax.CloneAndActivate();
	        RageBar.Add(new RageBarMaxView(newRageBar));

            newRageBar = mView.RageBarMax.CloneAndActivate();
            RageBar.Add(new RageBarMaxView(newRageBar));

            newRageBar = mView.RageBarMax.CloneAndActivate();
            RageBar.Add(new RageBarMaxView(newRageBar));

	        mView.CharacterInfoTitle.Text = LocalizationManagment.LocalizationManager.Translate("Inventory.CharacterInfo");
	    }

	    /// <summary>
	    /// Values within 0.01 of zero are shown plainly; anything else is wrapped in a colour tag,
	    /// e.g. armor 3 gives "&lt;color=hex&gt;03" with the rage colour.
	    /// </summary>
	    private void UpdateNaturalArmor(float armor)
	    {
            string currentNaturalArmor = "";
            if (System.Math.Abs(armor) < 0.01f)
            {
                currentNaturalArmor = armor.ToString("00", CultureInfo.InvariantCulture);
            }
            else
            {
                currentNaturalArmor = string.Format("<color={0}>{1}", ColorManager.GetHexColor(ColorManager.Scheme.RageColor), 
                    armor.ToString("00", CultureInfo.InvariantCulture));
            }

            mView.NaturalArmorText.Text = currentNaturalArmor;
        }

        /// <summary>
        /// Scans every affliction's modification texts for the AP buff and debuff keys. With a
        /// buff, the maximum is shown as 12 and the remainder is appended as a bonus: maxAP 14,
        /// currentAP 5 gives "05 / 12&lt;color=hex&gt; + 2". With a debuff, the maximum is shown
        /// coloured and unpadded, e.g. "05 / &lt;color=hex&gt;10". When both are present, the
        /// debuff replaces the shown maximum but the bonus text is still appended.
        /// </summary>
        private void UpdateAP(int maxAP, int currentAP)
        {
            string modifiedAP = "";
            string maxAPText = maxAP.ToString("00", CultureInfo.InvariantCulture);
            bool hasDebuff = false;
            bool hasBuff = false;
            foreach (var affliction in mCharacterViewModel.Afflictions)
            {
                foreach (var actionText in affliction.CurrentState.ModificationTextComponents)
                {
                    // True when any entry of this component's Text list equals the key.
                    if (actionText.Text.FirstOrDefault(x => x == "Affliction.General.ActionPointDebuff") != null)
                    {
                        hasDebuff = true;
                    }
                    if (actionText.Text.FirstOrDefault(x => x == "Affliction.General.ActionPointBuff") != null)
                    {
                        hasBuff = true;
                    }
                }
            }

            if (hasBuff)
            {
                modifiedAP = string.Format("<color={0}> + {1}", ColorManager.GetHexColor(ColorManager.Scheme.RageColor), (maxAP - 12));
                maxAPText = 12.ToString("00", CultureInfo.InvariantCulture);
            }

            if (hasDebuff)
            {
                maxAPText = string.Format("<color={0}>{1}", ColorManager.GetHexColor(ColorManager.Scheme.Afflictions),
                    maxAP);
            }

            
            var text = string.Format("{0} / {1}{2}", currentAP.ToString("00", CultureInfo.InvariantCulture), maxAPText, modifiedAP);

            mView.APText.Text = text;
        }


        /// <summary>
        /// The bar fills by current over the bound maximum, e.g. 30 of 60 gives 0.5. The text takes
        /// its maximum from the view model's MaxHydrationLevel value.
        /// </summary>
        private void UpdateHydration(int maxHydration, int currentHydration)
	    {
            float percent = (float)currentHydration / maxHydration;
            mView.CurrentHydration.fillAmount = percent;

            int value = mCharacterViewModel.MaxHydrationLevel.Value;
            mView.HydrationText.Text = string.Format("{0} / {1}", currentHydration.ToString("00", CultureInfo.InvariantCulture), value.ToString("00", CultureInfo.InvariantCulture));
	    }

        /// <summary>
        /// The fill divides by 100, e.g. 45 gives 0.45, while the text always shows the constant 99
        /// as its maximum: "45 / 99".
        /// </summary>
        private void UpdateImmuneSystem(int currentImmune)
        {
            float percent = (float)currentImmune / 100;
            mView.CurrentImmune.fillAmount = percent;

            int value = 99;
            mView.ImmuneText.Text = string.Format("{0} / {1}", currentImmune.ToString("00", CultureInfo.InvariantCulture), value.ToString("00", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Bar width scales with maximum health, e.g. 10 gives 10/20*140 = 70 and 25 gives 175,
        /// capped to 140. The mask is set 2 units smaller than the bar in both dimensions, and the
        /// fill is current over max. The shown maximum comes from MaximumHealth and is coloured
        /// when it is below CharacterMaxHealth. Current health is not zero-padded.
        /// </summary>
        private void UpdateHealth(int maxHealth, int currentHealth)
        {
            float size = Mathf.Min(((float)maxHealth / ABSOLUTE_MAX_HEALTH) * MAX_HEALTH_MAX_WIDTH, MAX_HEALTH_MAX_WIDTH);
            mView.PersonalHealthMax.rectTransform.sizeDelta = new Vector2(size, mView.PersonalHealthMax.rectTransform.sizeDelta.y);
            float percent = (float)currentHealth / maxHealth;
            mView.CurrentHealthMask.rectTransform.sizeDelta = new Vector2(mView.PersonalHealthMax.rectTransform.sizeDelta.x - 2, mView.PersonalHealthMax.rectTransform.sizeDelta.y - 2);
            mView.CurrentHealth.fillAmount = percent;

            int value = mCharacterViewModel.MaximumHealth.Value;
            string correctedMax = "";
            if (value < mCharacterViewModel.CharacterMaxHealth.Value)
            {
                correctedMax = string.Format("<color={0}>{1}", ColorManager.GetHexColor(ColorManager.Scheme.Afflictions), value.ToString("00", CultureInfo.InvariantCulture));
            }
            else
            {
                correctedMax = value.ToString("00", CultureInfo.InvariantCulture);
            }
            
            mView.HealthText.Text = string.Format("{0} / {1}", currentHealth, correctedMax);
            
        }

        
        /// <summary>
        /// Rage is split over the three clones at three points per bar. percent = current/3, and
        /// bar i gets percent - i. For current 4, percent is 1.33, so bar 0 gets 1.33, bar 1 gets
        /// 0.33 and bar 2 gets -0.67. A bar's highlight is on only when its value is at least 1, so
        /// for current 4 only bar 0 is highlighted. maxRage only affects the text.
        /// </summary>
        private void UpdateRage(int maxRage, int currentRage)
	    {
	        float percent = (float)currentRage / 3;
            for (int i = 0; i < RageBar.Count; i++)
            {
                RageBar[i].CurrentRage.fillAmount = percent - i;
                RageBar[i].Highlight.gameObject.SetActive(percent - i >= 1);
            }
	            
            string rage = currentRage.ToString("00", CultureInfo.InvariantCulture);
	        mView.RageText.Text = string.Format("{0} / {1}", rage, maxRage.ToString("00", CultureInfo.InvariantCulture));
	    }

        /// <summary>
        /// Clearing the bindings and releasing stat controllers first lets Update be called again
        /// for another entity without stacking handlers. Each stat follows the same steps: bind its
        /// values to its UpdateX method, build a base stat view model with its localization keys
        /// and icon name, and wrap it in a controller over the matching view group and handler.
        /// </summary>
        public void Update(IVisualEntity visualEntity)
        {
            mCharacterViewModel = visualEntity.CharacterViewModel;

            mBindings.Clear();
            ReleaseStatControllers();

            //  Health
            mBindings.MultiValue<int, int>(mCharacterViewModel.MaximumHealth, mCharacterViewModel.CurrentHealth, UpdateHealth);

            mHealthViewModel = new CharacterBaseStatViewModel(null, "BaseStat.Health.Name", "BaseStat.Health.Description",
                "BaseStat_Health");

            mHealthController = new CharacterBaseStatUiController(mHealthViewModel, mView.HealthGroup.gameObject,
                mView.HealthUIHandler, mInventoryUiManager);

            // Each stat controller is registered for navigation on every Update call; earlier
            // controllers are removed at the start of Update.
            mInventoryUiManager.AddNavigable(mHealthController);

            //  Rage
            mBindings.MultiValue<int, int>(mCharacterViewModel.MaximumRage, mCharacterViewModel.CurrentRage, UpdateRage);

            // This sets the hidden RageBarMax template, not the three clones that UpdateRage
            // fills.
            mView.RageBarMax.CurrentRage.fillAmount = (float) mCharacterViewModel.CurrentRage.Value /
                                                      mCharacterViewModel.MaximumRage.Value;

            mRageViewModel = new CharacterBaseStatViewModel(null, "BaseStat.Rage.Name", "BaseStat.Rage.Description",
                "BaseStat_Adrenaline");

            mRageController = new CharacterBaseStatUiController(mRageViewModel, mView.RageGroup.gameObject,
                mView.RageUIHandler, mInventoryUiManager);

            mInventoryUiManager.AddNavigable(mRageController);

            //  Hydration
            mBindings.MultiValue<int, int>(mCharacterViewModel.MaxHydrationLevel, mCharacterViewModel.CurrentHydrationLevel, UpdateHydration);

            mHydrationViewModel = new CharacterBaseStatViewModel(null, "BaseStat.Hydration.Name", "BaseStat.Hydration.Description",
                "BaseStat_Hydration");

            mHydrationController = new CharacterBaseStatUiController(mHydrationViewModel,
                mView.ThirstGroup.gameObject,
                mView.ThirstUIHandler, mInventoryUiManager);

            mInventoryUiManager.AddNavigable(mHydrationController);

            //  Immune System
            mBindings.Bind(mCharacterViewModel.CurrentImmuneSystem, UpdateImmuneSystem);

            mImmuneViewModel =new CharacterBaseStatViewModel(null, "BaseStat.ImmuneSystem.Name", "BaseStat.ImmuneSystem.Description",
                "BaseStat_Immune");

            mImmuneController = new CharacterBaseStatUiController(mImmuneViewModel,
                mView.ImmuneGroup.gameObject,
                mView.ImmuneUIHandler, mInventoryUiManager);

            mInventoryUiManager.AddNavigable(mImmuneController);

            // Natural Armor
            mBindings.Bind(mCharacterViewModel.NaturalArmor, UpdateNaturalArmor);

            mNaturalArmorViewModel = new CharacterBaseStatViewModel(null, "BaseStat.NaturalArmor.Name", "BaseStat.NaturalArmor.Description",
                "BaseStat_NaturalArmor");

            mNaturalArmorController =
                new CharacterBaseStatUiController(mNaturalArmorViewModel, mView.NaturalArmor.gameObject,
                    mView.NaturalArmorUIHandler, mInventoryUiManager);

            mInventoryUiManager.AddNavigable(mNaturalArmorController);

            // Action Points
            mBindings.MultiValue<int, int>(mCharacterViewModel.MaxStandardActions, mCharacterViewModel.StandardActions, UpdateAP);

            mAPViewModel = new CharacterBaseStatViewModel(null, "BaseStat.ActionPoints.Name", "BaseStat.ActionPoints.Description",
                "BaseStat_ActionPoints");

            mAPController = new CharacterBaseStatUiController(mAPViewModel,
                mView.ActionPoints.gameObject,
                mView.ActionPointsUIHandler, mInventoryUiManager);

            mInventoryUiManager.AddNavigable(mAPController);


            //  Perks
            mBindings.BindHierarchical(mCharacterViewModel.Perks, CreatePerks, DisposeCharacterStatus);

            //  Afflictions
            mBindings.BindHierarchical(mCharacterViewModel.Afflictions, CreateAffliction, DisposeCharacterStatus);

            //  Status Effects
            mBindings.BindHierarchical(mCharacterViewModel.StatusEffects, CreateStatusEffect, DisposeCharacterStatus);
            
            // Called after all bindings above are registered.
            mBindings.Initialize();
        }

        /// <summary>
        /// Passed to BindHierarchical as the removal callback for all three status lists; it
        /// removes the navigable that CreateCharacterStatus added and disposes the controller.
        /// </summary>
        private void DisposeCharacterStatus(ICharacterStatusViewModel viewModel, CharacterStatusUiController perkController)
        {
            mInventoryUiManager.RemoveNavigable(perkController);
            perkController.Dispose();
        }


        private CharacterStatusUiController CreatePerks(ICharacterStatusViewModel viewModel, BindingRepository bindingRepository)
        {
            return CreateCharacterStatus(viewModel, mView.Percs, new CharacterPerkPanel());
        }
        /// <summary>
        /// Afflictions blink when isBad is set. If the view model is not an AfflictionViewModel, no
        /// blinking is set.
        /// </summary>
        private CharacterStatusUiController CreateAffliction(ICharacterStatusViewModel viewModel, BindingRepository bindingRepository)
        {
            CharacterAfflictionPanel controller = new CharacterAfflictionPanel();
            var affliction = viewModel as AfflictionViewModel;

            if (affliction != null)
            {
                controller.SetBlinking(affliction.isBad);
            }

            return CreateCharacterStatus(viewModel, mView.Afflictions, controller);
        }
        /// <summary>
        /// Status effects share the Afflictions container with afflictions and follow the same
        /// blinking rule, using StatusEffectViewModel.
        /// </summary>
        private CharacterStatusUiController CreateStatusEffect(ICharacterStatusViewModel viewModel, BindingRepository bindingRepository)
        {
            CharacterAfflictionPanel controller = new CharacterAfflictionPanel();
            var statusEffect = viewModel as StatusEffectViewModel;

            if (statusEffect != null)
            {
                controller.SetBlinking(statusEffect.isBad);
            }


            return CreateCharacterStatus(viewModel, mView.Afflictions, controller);
        }

        /// <summary>
        /// Every status controller is registered as navigable here, which is matched by the removal
        /// in DisposeCharacterStatus.
        /// </summary>
        private CharacterStatusUiController CreateCharacterStatus(ICharacterStatusViewModel viewModel, RectTransform parent,
            ICharacterStatusPanel panel)
        {
            var controller = new CharacterStatusUiController(viewModel, panel, mInventoryUiManager, parent);
            mInventoryUiManager.AddNavigable(controller);
            return controller;
        }
	}
}
