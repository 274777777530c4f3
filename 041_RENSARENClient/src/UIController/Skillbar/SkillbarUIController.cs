/*
 * Runs the combat skill bar and its skill info panel. The constructor builds skill groups from the
 * group configs, subscribes to selection events and binds skill buttons to the active entity's
 * available skills. Most events lead to SetSkillInfoFromDefinition, which dry-runs the active
 * skill's activity. From that result it fills cost and target text, passive bonus icons and one of
 * the aim, bullet or overwatch rows, then lets the skill-mode and invalid-skill overrides rewrite
 * the description and confirm button. The public select methods share one guard and hand off to
 * SelectOrHighlightSkill, and Dispose undoes the constructor's subscriptions.
 */
namespace RENSAREN.Client.UIController.Skillbar
{
    using Dalvevio.RENSAREN.ServerClientCommons;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.Multiplayer;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.ThirdPartyIntegration;
    using Dalvevio.Core.Compatibility.Functional;
    using RENSAREN.Core.Compatibility;
    using RENSAREN.Core.Compatibility.Coverage;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.UnityCommons.Extensions;
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.ResourceLoading;
    using UnityEngine;
    using UnityEngine.UI;
    using RENSAREN.Client.UIController.BattleUI;
    using RENSAREN.Client.UIController.BattleUI.Glyphs;
    using RENSAREN.Client.UIController.Controls;
    using RENSAREN.Client.UIController.StateMachine;
    using RENSAREN.Client.UserInterface;
    using RENSAREN.Client.UserInterface.Setup;
    using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
    using RENSAREN.Client.ViewModels;
    using RENSAREN.Client.Selection;
    using RENSAREN.Client.Visualization;
    using RENSAREN.Client.Visualization.Agents;
    using System;
    using Array = System.Array;
    using System.Collections.Generic;
    using System.Linq;
    using RENSAREN.Client.UserInterface.ViewModels.Inventory;

    /// <summary>
    /// It owns mSkillbar, the character binding repository and the input registration. It also
    /// disposes the action point controller passed to its constructor, so a caller must not dispose
    /// that controller a second time.
    /// </summary>
    [IgnoreForCoverage]
    public class SkillbarUIController : AnUIController, ISkillbarController
    {
        /// <summary>
        /// Categories that SetPassiveBoni maps skill ids onto. None means the skill gets no passive
        /// bonus icons at all.
        /// </summary>
        public enum AttackTypes
        {
            Firearm,
            Melee,
            Throwing,
            None
        }

        private readonly RENSAREN.Client.Visualization.ISelection mSelection;
        private readonly AnUIController mActionPointsUiController;
        private readonly List<SkillGroupConfig> mSkillGroupConfigs;
        private readonly IDisposable mInputActionList;
        /// <summary>
        /// Holds every SkillGroup created in InitializeSkillGroups. Every lookup from a
        /// SkillDefinition to its Skill button, and from a button to its group, goes through this
        /// object.
        /// </summary>
        private readonly Skillbar mSkillbar = new Skillbar();
        private readonly SkillsView mSkillsView;
        /// <summary>
        /// Default and invalid description colors, read once from ColorManager. Every description
        /// write picks one of these two.
        /// </summary>
        private readonly UnityEngine.Color mColorDescriptionDefault;
        private readonly UnityEngine.Color mColorDescriptionInvalid;
        private readonly IInputManager mInputManager;
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills.ISkillSystem mSkillSystem;
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance mGameWorldInstance;
        /// <summary>
        /// Entity the dry run aims at. SetDryRunTarget sets it from outside, but
        /// SetSkillInfoAndOverridesFromSkillMode overwrites it from the last mouse result or, for
        /// overwatch skills, with the acting entity.
        /// </summary>
        private IGenericVisualEntity mDryRunTarget;
        /// <summary>
        /// Bullet icons under BulletGroup in reversed child order. UpdateBulletBar colors them from
        /// index 0 upward, so the first icon filled is the last child found.
        /// </summary>
        private readonly Image[] mBulletIcons;
        /// <summary>
        /// Aim icons under AimGroup, reversed the same way. UpdateAimBar colors them by
        /// configuration index.
        /// </summary>
        private readonly Image[] mAimIcons;
        /// <summary>
        /// Overwatch button images and their texts. UpdateOverwatchAngles indexes both arrays with
        /// the same configuration index.
        /// </summary>
        private Image[] mOverwatchButtons;
        private ITextMeshProUGUIAccess[] mOverwatchButtonTexts;
        private readonly Dalvevio.Multiplayer.IMultiplayerManager mMultiplayerManager;
        private readonly ViewModels.IMissionViewModel mMissionViewModel;
        private RENSAREN.Client.Visualization.Agents.IVisualEntityRegistry mRegistry;
        private SkillsView skillsView;
        private ActionPointsUIController apController;
        /// <summary>
        /// Bindings to the currently bound entity's skill view model. BindToEntity clears this
        /// object and rebuilds it on every call.
        /// </summary>
        private readonly BindingRepository mCharacterBindingRepository = new BindingRepository();
        /// <summary>
        /// Shared by every skill group and every summary skill button. OnSkillModeChanged and
        /// OnActiveSkillChanged use it to turn all toggles off at once.
        /// </summary>
        private readonly IToggleGroupHandler mToggleGroupHandler = new ToggleGroupHandler();
        private readonly IResourceLoader mResourceLoader = new LocalResourceLoader();
        private ViewModels.IBattleViewModel mBattleViewModel;
        private List<SkillGroupConfig> battleSkillGroupSetup;
        private Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills.ISkillSystem skillSystem;
        private IVisualEntityRegistry mVisualEntityRegistry;
        private readonly GlyphBarUiController mGlyphBarUiController;
        /// <summary>
        /// Icon controllers shown for the current dry run. SetPassiveBoni disposes and replaces
        /// them on every call.
        /// </summary>
        private List<PassiveBonusController> mPassiveBonusControllers = new List<PassiveBonusController>();

        /// <summary>
        /// Setup order matters. Skill groups must exist in mSkillbar before BindToEntity runs,
        /// because CreateSkillButton looks up the target group there and returns null without it.
        /// The base class receives the view's game object.
        /// </summary>
        public SkillbarUIController(
    Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworldInstance,
    SkillsView skillsView,
    AnUIController apController,
    IMissionViewModel missionViewModel,
    IInputManager inputManager,
    List<SkillGroupConfig> skillGroupConfigs,
    Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills.ISkillSystem skillSystem,
    IMultiplayerManager multiplayerManager,
    IVisualEntityRegistry registry,
    GlyphBarUiController glyphBarUiController)
: base(skillsView.gameObject)
        {
            this.mSelection = missionViewModel.Selection;
            this.mMissionViewModel = missionViewModel;
            this.mSkillSystem = skillSystem;
            this.mInputManager = inputManager;
            this.mGameWorldInstance = gameworldInstance;
            this.mMultiplayerManager = multiplayerManager;
            this.mGlyphBarUiController = glyphBarUiController;
            this.mRegistry = registry;

            this.mSkillsView = skillsView;
            // Lets every toggle in the AP and rage groups be off at once, which is the state
            // SetAllTogglesOff produces.
            this.mSkillsView.APToggleGroup.allowSwitchOff = true;
            this.mSkillsView.RageToggleGroup.allowSwitchOff = true;
            this.mColorDescriptionDefault = ColorManager.Get(ColorManager.Scheme.SkillDescription);
            this.mColorDescriptionInvalid = ColorManager.Get(ColorManager.Scheme.SkillNoTargetsAvailable);
            this.mSkillsView.SkillTitle.Color = ColorManager.Get(ColorManager.Scheme.SkillTitle);

            // Clears the texts and cost, then hides the panel. SetSkillInfo always shows the
            // panel, so the hide has to come after it.
            this.SetSkillInfo("", "", "", null);
            this.SetSkillInfoActive(false);

            // The confirm button stays hidden until UpdateSkillConfirmButton finds targets and no
            // mouse controller.
            this.mSkillsView.ConfirmButton.gameObject.SetActive(false);
            this.mSkillsView.ConfirmButton.Text.Text = LocalizationManager.Translate("Misc.Okay");

            this.mActionPointsUiController = apController;
            this.mSkillGroupConfigs = skillGroupConfigs;

            // These five subscriptions are removed again in Dispose. A new subscription here needs
            // a matching removal there.
            this.mSelection.ActiveEntity.OnActiveEntityChanged += this.OnActiveEntityChanged;
            this.mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += this.OnActiveSkillChanged;
            this.mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += this.OnMousePositionSkillResultChanged;
            this.mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged += this.OnSkillConfigurationChanged;
            this.mSelection.CurrentTarget.OnTargetChanged += this.OnTargetChanged;

            // Dispose disposes this registration.
            this.mInputActionList = inputManager.Register();

            // Must run before BindToEntity below, since created buttons are placed into these
            // groups.
            this.InitializeSkillGroups();

            // Both mode changes lead to SetSkillInfoFromActiveSkill. A change of SkillMode to
            // Undefined also clears all toggles.
            BindingRepository.Bind(this.mSelection.SkillMode, this.OnSkillModeChanged);
            BindingRepository.Bind(this.mSelection.TargetMode, this.OnTargetModeChanged);
            BindingRepository.Initialize();

            // If the visual entity is not an ISkillVisualEntity, the cast yields null.
            // BindToEntity then binds nothing but still initializes the repository.
            this.BindToEntity(this.mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);

            // Reversed so that index 0 is the last Image child found. Inactive children are
            // included because the bar code activates and deactivates them itself.
            this.mBulletIcons = this.mSkillsView.BulletGroup.gameObject.GetComponentsInChildren<Image>(true);
            Array.Reverse(this.mBulletIcons);

            this.mAimIcons = this.mSkillsView.AimGroup.gameObject.GetComponentsInChildren<Image>(true);
            Array.Reverse(this.mAimIcons);

            // Both overwatch arrays are reversed in the same way, so that a configuration index
            // reaches the matching button and text.
            this.mOverwatchButtons = this.mSkillsView.OverwatchGroup.gameObject.GetComponentsInChildren<Image>(true);
            Array.Reverse(this.mOverwatchButtons);

            this.mOverwatchButtonTexts = this.mSkillsView.OverwatchGroup.gameObject.GetComponentsInChildren<ITextMeshProUGUIAccess>(true);
            Array.Reverse(this.mOverwatchButtonTexts);

            // Stays hidden until UpdateSkillbarVisibility has a reason to show a message.
            this.mSkillsView.IndicatorPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The value holds only until the next panel refresh. A mouse result or an overwatch skill
        /// replaces it there.
        /// </summary>
        public void SetDryRunTarget(IGenericVisualEntity entity)
        {
            this.mDryRunTarget = entity;
        }

        /// <summary>
        /// Drops the previous entity's bindings before binding the new one. CreateSkillButton and
        /// DeleteSkillButton are passed to the hierarchical binding of AvailableSkills as the
        /// create and delete callbacks. With a null entity the repository is left empty but
        /// initialized.
        /// </summary>
        private void BindToEntity(ISkillVisualEntity visualEntity)
        {
            this.mCharacterBindingRepository.Clear();

            if (visualEntity != null)
            {
                this.mCharacterBindingRepository.BindHierarchical(visualEntity.SkillsViewModel.AvailableSkills, this.CreateSkillButton, this.DeleteSkillButton);
                this.mCharacterBindingRepository.Bind(visualEntity.SkillsViewModel.SkillUpdateFinished, this.OnSkillUpdateFinished);
            }

            this.mCharacterBindingRepository.Initialize();
        }

        /// <summary>
        /// Refreshes the bar first so that the highlight lands on the updated buttons. The bool
        /// argument is not used.
        /// </summary>
        private void OnSkillUpdateFinished(bool obj)
        {
            this.mSkillbar.Update();
            this.HiglightCurrentSkill();
        }

        /// <summary>
        /// Any target mode change rebuilds the info panel from the active skill.
        /// </summary>
        private void OnTargetModeChanged(TargetMode targetMode)
        {
            this.SetSkillInfoFromActiveSkill();
        }

        /// <summary>
        /// Shows the panel for any provider's definition. The configuration index and mouse result
        /// used by the dry run are still read from the active skill.
        /// </summary>
        public void SetSkillInfo(ISkillDefinitionProvider skill)
        {
            this.SetSkillInfoFromDefinition(skill.Definition);
        }

        /// <summary>
        /// A null active skill leaves the panel as it is, through the null check in
        /// SetSkillInfoFromDefinition.
        /// </summary>
        public void SetSkillInfoFromActiveSkill()
        {
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;
            this.SetSkillInfoFromDefinition(skillDefinition);
        }

        /// <summary>
        /// Clears the current target before asking the selection for the default skill.
        /// </summary>
        public void SelectDefaultSkill()
        {
            this.mSelection.SetCurrentTarget(null);
            this.mSelection.SelectDefaultSkill();
        }

        /// <summary>
        /// A change of configuration, such as a different aim or burst level, needs a new dry run,
        /// so the whole panel is rebuilt.
        /// </summary>
        private void OnSkillConfigurationChanged(object sender, EventArgs e)
        {
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;
            this.SetSkillInfoFromDefinition(skillDefinition);
        }

        /// <summary>
        /// Gets the executing entity of a firearm dry run. Returns true when that entity carries
        /// CanStealthKillComponent itself.
        /// </summary>
        private bool CanWeaponStealthKill(Entity executingEntity)
        {
            return executingEntity.HasComponent<CanStealthKillComponent>();
        }

        /// <summary>
        /// Treats the weapon's Caliber as an entity template id in the static game data and checks
        /// that template for CanStealthKillComponent. Returns false when the weapon has no
        /// definition component or no template exists for the caliber.
        /// </summary>
        private bool CanCalibreStealthKill(Entity weapon, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData.IGameData gameData)
        {
            WeaponDefinitionComponent weaponDefinitionComponent;
            if (weapon.TryGetComponent<WeaponDefinitionComponent>(out weaponDefinitionComponent))
            {
                int weaponCaliber = weaponDefinitionComponent.Caliber;

                EntityTemplate caliberTemplate;
                if (gameData.EntityDefinitions.TryGetTemplate(weaponCaliber, out caliberTemplate))
                {
                    return caliberTemplate.HasComponent<CanStealthKillComponent>();
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the passive bonus icons under PassiveBoniAnchor from a dry-run result. Perks
        /// are read from the source. Within one perk, matching entries of a bonus kind are summed
        /// into at most one icon, and a sum of zero adds nothing. For example, a perk whose
        /// CritChanceBonus holds two melee crit entries of 5 and 10 gives a single CritChance icon
        /// showing 15.
        /// </summary>
        private void SetPassiveBoni(ActivityEvaluationResult result, SkillDefinition skillDefinition, bool isOverwatch)
        {
            // Disposes a copy of the list and then clears it. A null result or definition, a
            // missing status container, or an unlisted skill therefore leaves no icons at all.
            foreach (var c in mPassiveBonusControllers.ToList())
            {
                c.Dispose();
            }
            mPassiveBonusControllers.Clear();

            if (result == null || skillDefinition == null)
                return;

            var perks = result.Source.GetComponents<PerkComponent>();
            StatusValueContainer executingEntityStatusValues = null;
            // The status container itself is not used further. Only its presence on the executing
            // entity is required before any icon is built.
            if (result.ExecutingEntity == null || !result.ExecutingEntity.TryGetComponent(out executingEntityStatusValues))
                return;

            var type = AttackTypes.None;
            bool isSingleShotSkill = false;
            // Only the listed skill ids get passive bonuses. Any other id leaves type as None and
            // returns below. The single-shot flag picks a separate hit and crit key path and
            // suppresses recoil.
            switch (skillDefinition.Id)
            {
                case GameLogicIDs.Skills.StandardMelee:
                case GameLogicIDs.Skills.TigerClaw:
                    type = AttackTypes.Melee;
                    break;

                case GameLogicIDs.Skills.Grenade:
                case GameLogicIDs.Skills.ThrowKnife:
                case GameLogicIDs.Skills.ShadowThrowKnife:
                case GameLogicIDs.Skills.ThrowSmokeGrenade:
                case GameLogicIDs.Skills.ThrowIED:
                case GameLogicIDs.Skills.ThrowBlissGasGrenade:
                case GameLogicIDs.Skills.ThrowItem:
                    type = AttackTypes.Throwing;
                    break;

                case GameLogicIDs.Skills.ShootWeapon:
                case GameLogicIDs.Skills.ShootShotgun:
                    type = AttackTypes.Firearm;
                    isSingleShotSkill = true;
                    break;

                case GameLogicIDs.Skills.Overwatch:
                case GameLogicIDs.Skills.Burst:
                case GameLogicIDs.Skills.ShotgunBurst:
                case GameLogicIDs.Skills.FullAuto:
                    type = AttackTypes.Firearm;
                    break;
            }

            if (type == AttackTypes.None)
                return;

            // Melee branch. When the target can be stealth killed by the source, crit icons are
            // left out and a single PotentialStealthKill icon is added instead.
            if (type == AttackTypes.Melee)
            {
                bool canBeStealthKilled = false;
                if (result.Target != null)
                {
                    canBeStealthKilled = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityExtensions.CanBeStealthKilledBy(result.Target, result.Source);
                }

                foreach (var perk in perks)
                {
                    if (perk.DamageBonus != null)
                    {
                        // Each damage bonus entry gets its own icon whatever its key. Unlike the
                        // other kinds, these values are neither filtered by key nor summed.
                        foreach (var bonus in perk.DamageBonus)
                        {
                            PassiveBonusController c = new PassiveBonusController(PassiveBonusType.Damage, perk.IconPath, bonus.Value, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                            mPassiveBonusControllers.Add(c);
                        }
                    }

                    // Only crit entries keyed with the melee crit modifier count. Other crit keys
                    // on the same perk are ignored here.
                    if (perk.CritChanceBonus != null && !canBeStealthKilled)
                    {
                        int bonusSum = 0;
                        foreach (var bonus in perk.CritChanceBonus)
                        {
                            if (bonus.Key == GameLogicIDs.AgentStatusValues.MeleeCriticalChanceModifier)
                            {
                                bonusSum += bonus.Value;
                            }
                        }

                        if (bonusSum != 0)
                        {
                            PassiveBonusController c = new PassiveBonusController(PassiveBonusType.CritChance, perk.IconPath, bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                            mPassiveBonusControllers.Add(c);
                        }
                    }
                }

                // Added once after all perks, with a fixed texture and value 0.
                if (canBeStealthKilled)
                {
                    PassiveBonusController c = new PassiveBonusController(PassiveBonusType.PotentialStealthKill, "ui/textures/perks/Perk_StealthKill_01", 0, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                    mPassiveBonusControllers.Add(c);
                }

            }
            else
            {
                // Firearm and throwing both use this flag. While the source's claustrophobia
                // affliction is in the panic attack state, hit bonus entries keyed with the
                // claustrophobia id also count toward the hit chance sum.
                bool isInPanicAttack = false;
                var claustrophobia = result.Source.GetComponents<AfflictionStateComponent>().FirstOrDefault(afl => afl.AfflictionId == GameLogicIDs.Afflictions.Claustrophobia);
                if (claustrophobia != null && claustrophobia.CurrentState.Id == GameLogicIDs.States.PanicAttack)
                {
                    isInPanicAttack = true;
                }

                if (type == AttackTypes.Firearm)
                {
                    // The executing entity is treated as the weapon. Without a weapon definition,
                    // weaponType stays 0 and the switch below falls to default unless 0 matches a
                    // listed type.
                    var weaponDef = result.ExecutingEntity.GetComponent<WeaponDefinitionComponent>();

                    int weaponType = 0;
                    int hitBonus = 0;
                    int iconCritBonus = 0;

                    if (weaponDef != null)
                    {
                        weaponType = weaponDef.WeaponType;
                    }

                    // The single-shot chance to hit is read from the source, not the executing
                    // entity. A source without a status container gets no firearm bonuses at all,
                    // including stealth kill.
                    if (!result.Source.TryGetComponent(out StatusValueContainer sourceStatusValues))
                        return;

                    // A missing value reads as -1f, which fails the positive test and sends the
                    // shot to the weapon-type keys.
                    float singleShotChanceToHit = sourceStatusValues.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.BaseSingleShotChanceToHit, -1f);
                    // Single-shot skills use their own hit and crit keys whenever that chance to hit
                    // is positive. Otherwise the keys follow the weapon type. An unknown type
                    // leaves both keys at 0, so only entries keyed 0 would match.
                    if (isSingleShotSkill && singleShotChanceToHit > 0f)
                    {
                        hitBonus = GameLogicIDs.AgentStatusValues.BaseSingleShotChanceToHit;
                        iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierSingleShotWeapons;
                    }
                    else
                    {
                        switch (weaponType)
                        {
                            case GameLogicIDs.WeaponTypes.AssaultRifle:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseAssaultRifleChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierAssault;
                                break;
                            case GameLogicIDs.WeaponTypes.HeavyWeapons:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseHeavyWeaponChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierHeavyWeapon;
                                break;
                            case GameLogicIDs.WeaponTypes.Pistol:
                                hitBonus = GameLogicIDs.AgentStatusValues.BasePistolChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierPistol;
                                break;
                            case GameLogicIDs.WeaponTypes.Rifle:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseSniperRifleChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierSniper;
                                break;
                            case GameLogicIDs.WeaponTypes.SMG:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseSMGChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierSmg;
                                break;
                            case GameLogicIDs.WeaponTypes.Shotgun:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseShotgunChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierShotgun;
                                break;
                            case GameLogicIDs.WeaponTypes.Special:
                                hitBonus = GameLogicIDs.AgentStatusValues.BaseSpecialWeaponsChanceToHit;
                                iconCritBonus = GameLogicIDs.AgentStatusValues.CritModifierSpecialWeapon;
                                break;
                            default:
                                break;
                        }
                    }

                    // For example, with the pistol hit key selected, a perk holding pistol 10 and
                    // claustrophobia 5 shows a hit icon of 15 during a panic attack and 10
                    // otherwise.
                    foreach (var perk in perks)
                    {
                        if (perk.HitChanceBonus != null)
                        {
                            int bonusSum = 0;
                            foreach (var bonus in perk.HitChanceBonus)
                            {
                                if (bonus.Key == hitBonus)
                                {
                                    bonusSum += bonus.Value;
                                }

                                if (bonus.Key == GameLogicIDs.Afflictions.Claustrophobia && isInPanicAttack)
                                {
                                    bonusSum += bonus.Value;
                                }
                            }

                            if (bonusSum != 0)
                            {
                                PassiveBonusController c = new PassiveBonusController(PassiveBonusType.HitChance, perk.IconPath, bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                                mPassiveBonusControllers.Add(c);
                            }
                        }

                        if (perk.CritChanceBonus != null)
                        {
                            int bonusSum = 0;
                            foreach (var bonus in perk.CritChanceBonus)
                            {
                                if (bonus.Key == iconCritBonus)
                                {
                                    bonusSum += bonus.Value;
                                }
                            }

                            if (bonusSum != 0)
                            {
                                PassiveBonusController c = new PassiveBonusController(PassiveBonusType.CritChance, perk.IconPath, bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                                mPassiveBonusControllers.Add(c);
                            }
                        }

                        // Recoil icons appear only for the non-single-shot firearm skills. The
                        // summed penalty-factor entries are passed negated, so a sum of 3 is
                        // handed over as -3.
                        if (perk.RecoilBonus != null && !isSingleShotSkill)
                        {
                            int bonusSum = 0;
                            foreach (var bonus in perk.RecoilBonus)
                            {
                                if (bonus.Key == GameLogicIDs.ItemStatusValues.BurstCTHPenaltyFactorPerAdditionalBullet)
                                {
                                    bonusSum += bonus.Value;
                                }
                            }

                            if (bonusSum != 0)
                            {
                                PassiveBonusController c = new PassiveBonusController(PassiveBonusType.Recoil, perk.IconPath, -1 * bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                                mPassiveBonusControllers.Add(c);
                            }
                        }
                    }

                    // The flag is true only when the caller found the OverwatchSkill tag. Both
                    // overwatch icons use the same texture path and differ only in their bonus
                    // type.
                    if (isOverwatch)
                    {
                        if (result.Source.HasComponent<SilentKillerComponent>())
                        {
                            PassiveBonusController c = new PassiveBonusController(PassiveBonusType.MeleeOverwatch, "ui/textures/perks/Perk_MeleeOverwatch_01", 0, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                            mPassiveBonusControllers.Add(c);
                        }

                        if (result.Source.HasComponent<OverkillComponent>())
                        {
                            PassiveBonusController c = new PassiveBonusController(PassiveBonusType.Retaliate, "ui/textures/perks/Perk_MeleeOverwatch_01", 0, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                            mPassiveBonusControllers.Add(c);
                        }
                    }

                    // A firearm stealth kill needs target, source and executing entity. The target
                    // must be stealth killable by the source, and either the weapon itself or its
                    // caliber template must allow stealth kills.
                    bool stealthKillPossible = false;
                    if (result.Target != null && result.Source != null && result.ExecutingEntity != null)
                    {
                        stealthKillPossible = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityExtensions.CanBeStealthKilledBy(result.Target, result.Source) && (CanWeaponStealthKill(result.ExecutingEntity) || CanCalibreStealthKill(result.ExecutingEntity, mGameWorldInstance.StaticData.GameData));
                    }

                    if (stealthKillPossible)
                    {
                        PassiveBonusController c = new PassiveBonusController(PassiveBonusType.PotentialStealthKill, "ui/textures/perks/Perk_StealthKill_01", 0, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                        mPassiveBonusControllers.Add(c);
                    }
                }

                // Throwing branch. It mirrors the firearm hit and crit summing with fixed throwing
                // keys and has no recoil. Its stealth-kill check does not look at the weapon.
                if (type == AttackTypes.Throwing)
                {
                    bool canBeStealthKilled = false;
                    if (result.Target != null)
                    {
                        canBeStealthKilled = result.Target.CanBeStealthKilledBy(result.Source);
                    }

                    foreach (var perk in perks)
                    {
                        if (perk.HitChanceBonus != null)
                        {
                            int bonusSum = 0;
                            foreach (var bonus in perk.HitChanceBonus)
                            {
                                if (bonus.Key == GameLogicIDs.AgentStatusValues.BaseThrowingChanceToHit)
                                {
                                    bonusSum += bonus.Value;
                                }

                                if (bonus.Key == GameLogicIDs.Afflictions.Claustrophobia && isInPanicAttack)
                                {
                                    bonusSum += bonus.Value;
                                }
                            }

                            if (bonusSum != 0)
                            {
                                PassiveBonusController c = new PassiveBonusController(PassiveBonusType.HitChance, perk.IconPath, bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                                mPassiveBonusControllers.Add(c);
                            }
                        }

                        if (perk.CritChanceBonus != null)
                        {
                            int bonusSum = 0;
                            foreach (var bonus in perk.CritChanceBonus)
                            {
                                if (bonus.Key == GameLogicIDs.AgentStatusValues.ThrowingCriticalChanceModifier)
                                {
                                    bonusSum += bonus.Value;
                                }
                            }

                            if (bonusSum != 0)
                            {
                                PassiveBonusController c = new PassiveBonusController(PassiveBonusType.CritChance, perk.IconPath, bonusSum, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                                mPassiveBonusControllers.Add(c);
                            }
                        }
                    }

                    if (canBeStealthKilled)
                    {
                        PassiveBonusController c = new PassiveBonusController(PassiveBonusType.PotentialStealthKill, "ui/textures/perks/Perk_StealthKill_01", 0, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                        mPassiveBonusControllers.Add(c);
                    }
                }

                // Night penalty, reached only for firearm and throwing. It needs the target to
                // have the Night status effect and the source to lack NightOps. The target's light
                // visibility intensity must not be above zero, and a missing value reads as 0. The
                // icon always carries -20.
                if (result.Target != null && result.Target.HasStatusEffect(GameLogicIDs.StatusEffects.Night)
                    && !result.Source.HasComponent<NightOpsComponent>()
                    && !(result.Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.LightVisibilityIntensity, 0f) > 0f))
                {
                    PassiveBonusController c = new PassiveBonusController(PassiveBonusType.NightPenalty, "ui/textures/perks/Perk_NightOps_01", -20, new PassiveBonusPanel(), mSkillsView.PassiveBoniAnchor.GetComponent<RectTransform>());
                    mPassiveBonusControllers.Add(c);
                }
            }
        }

        /// <summary>
        /// Writes the panel texts. Costs of zero or less give empty text, so StandardActions 2 and
        /// RageActions 0 show the AP label with 2 and a blank rage field. It always resets the
        /// description to the default color and makes the panel visible, so any override must be
        /// applied after this call.
        /// </summary>
        private void SetSkillInfo(string title, string description, string target, ActionCost resultActionCost)
        {
            this.mSkillsView.SkillTitle.Text = title;

            if (resultActionCost != null && resultActionCost.StandardActions > 0)
            {
                this.mSkillsView.APDisplay.Text = string.Format("{0} {1}", resultActionCost.StandardActions, LocalizationManager.Translate("Misc.AP"));
            }
            else
            {
                this.mSkillsView.APDisplay.Text = "";
            }

            if (resultActionCost != null && resultActionCost.RageActions > 0)
            {
                int rpCost = resultActionCost.RageActions;
                this.mSkillsView.RageDisplay.Text = string.Format("{0} {1}", rpCost, LocalizationManager.Translate("Misc.RP"));
            }
            else
            {
                this.mSkillsView.RageDisplay.Text = "";
            }

            this.SetSkillDescription(description, this.mColorDescriptionDefault);
            this.mSkillsView.Target.Text = target;
            this.SetSkillInfoActive(true);
        }

        /// <summary>
        /// Dry-runs the skill's activity for the active entity with the stored configuration index,
        /// then fills the panel. When the result has no cost, the texts and bars are left as they
        /// were and only the two overrides at the end run. Those overrides run in every case, so
        /// the confirm button and error text always match the latest dry run.
        /// </summary>
        private void SetSkillInfoAndOverridesFromSkillMode(string title, string description, SkillDefinition skillDefinition)
        {
            IActiveEntity activeEntity = this.mSelection.ActiveEntity;
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost resultActionCost = null;
            ActivityEvaluationResult lastMouseResult = activeEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            bool gettingOverWatchModeFromGui = false;

            IntVector2D targetGridPosition = IntVector2D.InvalidVector;

            // A mouse result whose target is registered makes that target the dry-run target at
            // the mouse's original position. A target missing from the registry leaves both the
            // target and the position unchanged. A result without a target clears the target but
            // keeps its position.
            if (lastMouseResult != null)
            {
                if (lastMouseResult.Target != null)
                {
                    IGenericVisualEntity targetVisualForDryRun = null;
                    this.mRegistry.TryGet(lastMouseResult.Target.Id, out targetVisualForDryRun);

                    if (targetVisualForDryRun != null)
                    {
                        this.mDryRunTarget = targetVisualForDryRun;
                        targetGridPosition = lastMouseResult.OriginalTargetPosition;
                    }
                }
                else
                {
                    this.mDryRunTarget = null;
                    targetGridPosition = lastMouseResult.OriginalTargetPosition;
                }
            }

            // Overwatch skills always dry-run against the acting entity itself and switch the
            // panel to the overwatch angle row, whatever the mouse points at.
            if (skillDefinition.Tags.Contains("OverwatchSkill"))
            {
                this.mDryRunTarget = activeEntity.VisualEntity;
                gettingOverWatchModeFromGui = true;
            }

            int currentSkillConfigurationIndex = this.GetCurrentSkillConfigurationIndex();

            // Without a position from the mouse, the acting agent's own grid cell is used.
            if (targetGridPosition == IntVector2D.InvalidVector)
            {
                targetGridPosition = activeEntity.Entity.GetAgentGridPosition();
            }

            // The activity context comes from the configuration stored for the active skill, so
            // aim and burst choices affect cost and result.
            ITriggerActivityContext configurationActivityContext = this.mGameWorldInstance.SkillSystem.GetSkillConfigurationActivityContext(skillDefinition.Activity.Id, currentSkillConfigurationIndex);
            Entity targetEntity = this.mDryRunTarget?.Entity;
            ActivityEvaluationResult dryRunResult = this.mGameWorldInstance.ActivityDryRunner.DryRunActivity(
                skillDefinition.Activity.Id,
                configurationActivityContext,
                activeEntity.Entity,
                targetGridPosition,
                targetEntity);

            resultActionCost = dryRunResult.ActivityCost;

            if (resultActionCost != null)
            {
                string targetName = "";
                NameComponent nameComponent;
                // A name is shown only for a target other than the acting entity that has a
                // NameComponent. Overwatch self-targeting therefore shows an empty target.
                if (dryRunResult.Target != null && dryRunResult.Target != activeEntity.Entity && dryRunResult.Target.TryGetComponent(out nameComponent))
                {
                    targetName = LocalizationManager.Translate(nameComponent.Name);
                }

                this.SetPassiveBoni(dryRunResult, skillDefinition, gettingOverWatchModeFromGui);

                this.SetSkillInfo(title, description, targetName, resultActionCost);
                // All three rows are hidden first, and at most one of them is enabled again below.
                this.mSkillsView.BulletGroup.gameObject.SetActive(false);
                this.mSkillsView.AimGroup.gameObject.SetActive(false);
                this.mSkillsView.OverwatchGroup.gameObject.SetActive(false);

                if (dryRunResult != null)
                {
                    if (!gettingOverWatchModeFromGui)
                    {
                        // The aim bar takes precedence. The bullet bar is tried only when
                        // UpdateAimBar declines, and when both decline no row is shown.
                        if (this.UpdateAimBar(dryRunResult, skillDefinition))
                        {
                            this.mSkillsView.AimGroup.gameObject.SetActive(true);
                        }

                        else if (this.UpdateBulletBar(dryRunResult, skillDefinition))
                        {
                            this.mSkillsView.BulletGroup.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        this.UpdateOverwatchAngles(dryRunResult, skillDefinition);
                        this.mSkillsView.OverwatchGroup.gameObject.SetActive(true);
                    }
                }
            }

            // The skill-mode override runs first and sets the confirm button and the no-target
            // text. The invalid-skill override then may hide the button again and replace the
            // description.
            this.OverridesBySkillMode(skillDefinition.SkillMode, dryRunResult);
            this.OverridesByInvalidSkill(skillDefinition, dryRunResult);
        }
        
        /// <summary>
        /// Returns the stored configuration index of the active skill for the active entity, or 0
        /// when either is missing. It always reads the active skill, not a definition passed
        /// elsewhere.
        /// </summary>
        private int GetCurrentSkillConfigurationIndex()
        {
            Entity entity = this.mSelection.ActiveEntity.Entity;
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;

            if (skillDefinition == null || entity == null)
            {
                return 0;
            }

            return skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, entity);
        }

        /// <summary>
        /// Returns null when there is no active skill or entity, or when the index falls outside
        /// the active skill's Configurations.
        /// </summary>
        private SkillConfiguration GetSkillConfigurationByIndex(int index)
        {
            SkillConfiguration skillConfiguration = null;
            Entity entity = this.mSelection.ActiveEntity.Entity;
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;

            if (skillDefinition == null || entity == null)
            {
                return null;
            }

            if (index >= 0 && index < skillDefinition.Configurations.Count)
            {
                skillConfiguration = skillDefinition.Configurations[index];
            }

            return skillConfiguration;
        }

        /// <summary>
        /// Combines the two lookups above. A stored index outside the configuration list also gives
        /// null.
        /// </summary>
        private SkillConfiguration GetCurrentSkillConfiguration()
        {
            SkillConfiguration skillConfiguration = null;
            Entity entity = this.mSelection.ActiveEntity.Entity;
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;

            if (skillDefinition == null || entity == null)
            {
                return null;
            }

            int index = skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, entity);

            if (index >= 0 && index < skillDefinition.Configurations.Count)
            {
                skillConfiguration = skillDefinition.Configurations[index];
            }

            return skillConfiguration;
        }

        /// <summary>
        /// Labels one overwatch button per configuration with the weapon angle plus that
        /// configuration's AdditionalConeAngle, so a weapon angle of 30 and a cone bonus of 15 show
        /// 45°. baseCost removes the current configuration's extra points from the dry-run cost.
        /// With a cost of 3 including +1 and a source with 3 AP, baseCost is 2, and a higher
        /// configuration needing +2 totals 4, which exceeds 3 and gets the affliction color.
        /// </summary>
        private void UpdateOverwatchAngles(ActivityEvaluationResult lastResult, SkillDefinition skillDefinition)
        {
            float wpAngle = lastResult.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.OverwatchAngle, -1f);

            mSkillsView.OverwatchName.Text = LocalizationManager.Translate("ItemInfo.Stats.Angle");

            // -1 is the default returned when the executing entity has no overwatch angle. The
            // label is already set, but the button texts keep their previous values.
            if (wpAngle == -1f)
            {
                return;
            }

            SkillConfiguration skillConfiguration = this.GetCurrentSkillConfiguration();
            if (skillConfiguration == null)
            {
                return;
            }

            float baseAP = lastResult.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions, 0f);
            int baseCost = lastResult.ActivityCost.StandardActions;
            if (skillConfiguration.ActivityContext.HasNumber(SkillParameters.AdditionalActionPoints))
            {
                baseCost -= skillConfiguration.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalActionPoints);
            }

            // Index i addresses both overwatch arrays, so there must be at least as many buttons
            // and texts as configurations.
            for (int i = 0; i < skillDefinition.Configurations.Count; i++)
            {
                SkillConfiguration config = this.GetSkillConfigurationByIndex(i);

                if (config != null)
                {
                    int overwatchConeAngle = config.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalConeAngle);

                    mOverwatchButtonTexts[i].Text = string.Format("{0}°", overwatchConeAngle + wpAngle);

                    // Buttons up to and including the stored configuration use the default color.
                    // Higher ones are colored by affordability.
                    if (this.GetCurrentSkillConfigurationIndex() >= i)
                    {
                        mOverwatchButtonTexts[i].Color = this.mOverwatchButtons[i].color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                    }
                    else
                    {
                        int configCost = config.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalActionPoints);

                        mOverwatchButtonTexts[i].Color = this.mOverwatchButtons[i].color = ColorManager.Get((baseCost + configCost) > baseAP ? ColorManager.Scheme.Afflictions : ColorManager.Scheme.DisabledColor);
                    }
                }
            }
        }

        /// <summary>
        /// Handles configurations that have AimMultiplier and no AdditionalBullets. It returns
        /// false for a failed dry run, a missing configuration or executing entity, or any other
        /// configuration shape. When it returns true, the caller shows the aim row.
        /// </summary>
        private bool UpdateAimBar(ActivityEvaluationResult lastResult, SkillDefinition skillDefinition)
        {
            if (!lastResult.SkillWasSuccessful)
            {
                return false;
            }

            SkillConfiguration skillConfiguration = this.GetCurrentSkillConfiguration();
            if (skillConfiguration == null)
            {
                return false;
            }

            if (lastResult.ExecutingEntity == null
                || !(skillConfiguration.ActivityContext.HasNumber(SkillParameters.AimMultiplier)
                    && !skillConfiguration.ActivityContext.HasNumber(SkillParameters.AdditionalBullets)
                ))
            {
                return false;
            }

            mSkillsView.AimName.Text = LocalizationManager.Translate("ItemInfo.Stats.Aim");

            // The +1 turns the stored index into a count of filled icons. Stored index 1 colors
            // icons 0 and 1 in the default color.
            int currentSkillConfigurationIndex = this.GetCurrentSkillConfigurationIndex() + 1;
            float baseAP = lastResult.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions, 0f);
            int baseCost = lastResult.ActivityCost.StandardActions;
            if (skillConfiguration.ActivityContext.HasNumber(SkillParameters.AdditionalActionPoints))
            {
                baseCost -= skillConfiguration.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalActionPoints);
            }

            for (int i = 0; i < mAimIcons.Length; i++)
            {
                Image currentBullet = this.mAimIcons[i];
                if (i < currentSkillConfigurationIndex)
                {
                    currentBullet.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                }
                else
                {
                    SkillConfiguration config = this.GetSkillConfigurationByIndex(i);
                    bool enoughAP = false;
                    // Icons past the last configuration have no cost and count as affordable, so
                    // they get the disabled color.
                    if (config == null)
                    {
                        enoughAP = true;
                    }
                    else
                    {
                        int cost = config.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalActionPoints);
                        // Affordable means the cost without any configuration plus this
                        // configuration's AdditionalActionPoints is at most the source's standard
                        // actions.
                        enoughAP = !((baseCost + cost) > baseAP);
                    }

                    currentBullet.color = ColorManager.Get(enoughAP ? ColorManager.Scheme.DisabledColor : ColorManager.Scheme.Afflictions);
                }
            }

            return true;
        }

        /// <summary>
        /// Shows one icon per shot. Solid icons are shots in the current dry run, and hollow icons
        /// are shots other configurations could add. Returns false when the executing entity has no
        /// Ammo value, the active skill is AoE, no configuration exists, the dry run has zero
        /// iterations, or the shots exceed the available icons.
        /// </summary>
        private bool UpdateBulletBar(ActivityEvaluationResult lastResult, SkillDefinition skillDefinition)
        {
            if (!(lastResult.ExecutingEntity != null
                && lastResult.ExecutingEntity.HasStatusValue(GameLogicIDs.ItemStatusValues.Ammo)))
            {
                return false;
            }

            // Checks the active skill's mode rather than the definition passed in.
            SkillDefinition skillDefinition2 = this.mSelection.ActiveEntity.ActiveSkill.Skill;
            if (skillDefinition2.SkillMode == SkillMode.AoE)
            {
                return false;
            }

            SkillConfiguration skillConfiguration = this.GetCurrentSkillConfiguration();
            if (skillConfiguration == null)
            {
                return false;
            }

            int baseNumberOfIterations = lastResult.SourceWorkspace.Iterations;
            if (baseNumberOfIterations == 0)
            {
                return false;
            }

            mSkillsView.BulletName.Text = LocalizationManager.Translate("ItemInfo.Stats.Bullets");

            int maxIterations = baseNumberOfIterations;
            int minIterations = baseNumberOfIterations;

            int currentBonus;
            // Only configurations that add bullets widen the range. Otherwise minIterations and
            // maxIterations both equal the dry-run count, and every shown icon is solid.
            if (skillConfiguration.ActivityContext.TryGetNumberAsInt(SkillParameters.AdditionalBullets, out currentBonus))
            {
                // Removes the current configuration's extra bullets and extra AP to get the
                // baseline shot count and cost.
                int baseLineIterations = baseNumberOfIterations - currentBonus;

                int baseLineCost = lastResult.ActivityCost.StandardActions;
                int additionalCost;
                if (skillConfiguration.ActivityContext.TryGetNumberAsInt(SkillParameters.AdditionalActionPoints, out additionalCost))
                {
                    baseLineCost -= additionalCost;
                }

                float baseAP = lastResult.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions, 0f);

                int maxAddBonus = 0;
                // For example, take 5 iterations with +2 bullets, so the baseline is 3, and a cost
                // of 3 with +1 AP, so the baseline cost is 2. With a source of 3 AP and
                // configurations of 0, 2 and 4 bullets at +0, +1 and +2 AP, minIterations becomes
                // 5 and maxIterations 7. Icons 0 to 4 are solid, and 5 and 6 are hollow with the
                // affliction color.
                for (int i = 0; i < skillDefinition.Configurations.Count; i++)
                {
                    SkillConfiguration contextConfig = this.GetSkillConfigurationByIndex(i);
                    int addBonus = contextConfig.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalBullets);
                    if (addBonus > maxAddBonus)
                    {
                        maxAddBonus = addBonus;
                    }

                    int currentAdditionalCost = contextConfig.ActivityContext.GetNumberAsInt(SkillParameters.AdditionalActionPoints);
                    // minIterations follows the last affordable configuration in list order, not
                    // the largest affordable bonus.
                    if (baseLineCost + currentAdditionalCost <= baseAP)
                    {
                        minIterations = addBonus + baseLineIterations;
                    }
                }

                maxIterations = baseLineIterations + maxAddBonus;
            }

            // When there are more shots than icons, no partial bar is drawn.
            if (this.mBulletIcons.Length < maxIterations)
            {
                return false;
            }

            for (int i = 0; i < this.mBulletIcons.Length; i++)
            {
                Image currentBullet = this.mBulletIcons[i];

                if (i < maxIterations)
                {
                    currentBullet.gameObject.SetActive(true);
                    // Icons inside the dry run's shot count are solid. Hollow icons below
                    // minIterations are affordable and get the disabled color, and the rest get
                    // the affliction color.
                    if (i + 1 <= baseNumberOfIterations)
                    {
                        currentBullet.sprite = this.mResourceLoader.LoadResource<Sprite>("UI/Textures/Inventory/IconAmmo");
                        currentBullet.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                    }
                    else
                    {
                        currentBullet.sprite = this.mResourceLoader.LoadResource<Sprite>("UI/Textures/Inventory/IconAmmo_hollow");
                        if (i < minIterations)
                        {
                            currentBullet.color = ColorManager.Get(ColorManager.Scheme.DisabledColor);
                        }
                        else
                        {
                            currentBullet.color = ColorManager.Get(ColorManager.Scheme.Afflictions);
                        }
                    }
                }
                else
                {
                    currentBullet.gameObject.SetActive(false);
                }
            }

            // Forces the layout to update now so the group resizes to the icons just activated or
            // deactivated.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mSkillsView.BulletGroup.gameObject.GetComponent<RectTransform>());
            return true;
        }

        /// <summary>
        /// A null definition leaves the panel untouched. Move skills and promising attack mode hide
        /// the panel instead of showing info.
        /// </summary>
        private void SetSkillInfoFromDefinition(SkillDefinition skillDefinition)
        {
            if (skillDefinition == null)
            {
                return;
            }

            if (this.IsMoveSkill(skillDefinition) || this.mSelection.IsPromisingAttackMode())
            {
                this.SetSkillInfoActive(false);
                return;
            }

            string source = LocalizationManager.Translate(skillDefinition.Name);
            // A missing description becomes an empty string instead of null.
            string description = skillDefinition.Description == null ? "" : skillDefinition.Description.Resolve();
            this.SetSkillInfoAndOverridesFromSkillMode(source, description, skillDefinition);
        }

        /// <summary>
        /// True only for activity ids 22 and 35. A null definition gives false.
        /// </summary>
        private bool IsMoveSkill(SkillDefinition skillDefinition)
        {
            if (skillDefinition == null)
            {
                return false;
            }

            return skillDefinition.Activity.Id == 22 || skillDefinition.Activity.Id == 35;
        }

        private void SetSkillInfoActive(bool active)
        {
            this.mSkillsView.SkillsDescriptionCanvasGroup.gameObject.SetActive(active);
        }

        /// <summary>
        /// Counts a successful dry run as having targets, and a null result as having none.
        /// Target-requiring modes without targets get the no-target text.
        /// </summary>
        private void OverridesBySkillMode(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills.SkillMode mode, ActivityEvaluationResult lastDryRunResult)
        {
            bool hasTargets = false;
            if (lastDryRunResult != null)
            {
                hasTargets = lastDryRunResult.SkillWasSuccessful;
            }

            this.UpdateSkillConfirmButton(mode, hasTargets);

            if (this.SkillModeRequiresTargets(mode) && !hasTargets)
            {
                this.SetNoTargetDescription();
            }
        }

        /// <summary>
        /// A definition with a button on the bar is judged by that button's validity. Otherwise the
        /// dry-run result is judged. Both paths first report missing costs, then the first failure
        /// detail, then a generic not-applicable text.
        /// </summary>
        private void OverridesByInvalidSkill(SkillDefinition skillDefinition, ActivityEvaluationResult lastMouseResult)
        {
            Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);

            if (skill != null)
            {
                if (!skill.IsValid())
                {
                    this.SetSkillConfirmationButtonActive(false);

                    string failedConditionDetail = skill.GetFailedConditionDetail();
                    // Cost-only failures take priority even when a failure detail text exists.
                    if (skill.IsFailingCostsOnly())
                    {
                        this.SetNotEnoughCostsDescription(skillDefinition);
                    }
                    else if (!string.IsNullOrEmpty(failedConditionDetail))
                    {
                        this.SetSkillDescription(failedConditionDetail, this.mColorDescriptionInvalid);
                    }
                    else if (skill.IsLogicFailing())
                    {
                        this.SetNotApplicableDescription();
                    }
                }
            }
            else if (lastMouseResult != null && !lastMouseResult.SkillWasSuccessful)
            {
                this.SetSkillConfirmationButtonActive(false);

                // Counts the failed conditions that are activity costs. If all failures are costs,
                // which includes an empty list where both counts are 0, the skill is reported as
                // lacking costs.
                int failedCostConditions = lastMouseResult.FailedConditions.OfType<IActivityCost<ActivityParameters>>().Count();
                int failedConditions = lastMouseResult.FailedConditions.Count();

                if (failedCostConditions == failedConditions)
                {
                    this.SetNotEnoughCostsDescription(skillDefinition);
                }
                else if(lastMouseResult.FailedConditionDetails.Any())
                {
                    string detail = lastMouseResult.FailedConditionDetails.First().DetailText;
                    this.SetSkillDescription(detail, this.mColorDescriptionInvalid);
                }
                else if(failedConditions > 0)
                {
                    // AoE skills with other failures keep their description instead of the
                    // not-applicable text.
                    if (skillDefinition.SkillMode != SkillMode.AoE)
                    {
                        this.SetNotApplicableDescription();
                    }
                }
            }
        }

        /// <summary>
        /// The panel is refreshed before the toggles are cleared. Undefined means no skill mode is
        /// active, so every skill toggle is switched off.
        /// </summary>
        private void OnSkillModeChanged(SkillMode mode)
        {
            this.SetSkillInfoFromActiveSkill();

            if (mode == SkillMode.Undefined)
            {
                this.mToggleGroupHandler.SetAllTogglesOff();
            }
        }

        private bool SkillModeRequiresTargets(SkillMode mode)
        {
            return SkillModus.SkillModeRequiresTargets(mode);
        }

        private void SetSkillDescription(string text, UnityEngine.Color color)
        {
            this.mSkillsView.SkillDescription.Text = text;
            this.mSkillsView.SkillDescription.Color = color;
        }

        private void SetNotApplicableDescription()
        {
            string skillNotApplicable = LocalizationManager.Translate("Misc.NotApplicable");
            this.SetSkillDescription(skillNotApplicable, this.mColorDescriptionInvalid);
        }

        /// <summary>
        /// Hero skills report missing adrenaline, and every other skill type reports missing action
        /// points.
        /// </summary>
        private void SetNotEnoughCostsDescription(SkillDefinition skillDefinition)
        {
            string notEnoughCosts = string.Empty;
            if (skillDefinition.SkillType == SkillType.HeroSkill)
            {
                notEnoughCosts = LocalizationManager.Translate("Misc.NotEnoughAdrenaline");
            }
            else
            {
                notEnoughCosts = LocalizationManager.Translate("Misc.NotEnoughActionPoints");
            }

            this.SetSkillDescription(notEnoughCosts, this.mColorDescriptionInvalid);
        }

        private void SetNoTargetDescription()
        {
            string noTarget = LocalizationManager.Translate("Misc.NoSkillTargetAvailable");
            this.SetSkillDescription(noTarget, this.mColorDescriptionInvalid);
        }

        /// <summary>
        /// The blink tween is restarted on every activation, including when the button is already
        /// visible.
        /// </summary>
        private void SetSkillConfirmationButtonActive(bool active)
        {
            this.mSkillsView.ConfirmButton.gameObject.SetActive(active);

            if (active)
            {
                this.mSkillsView.ConfirmButton.BlinkTween.Execute();
            }
        }

        private void UpdateSkillConfirmButton(SkillMode mode, bool hasTargets)
        {
            // The confirm button is shown only when a mouse controller is absent, there are
            // targets and neither mode is Undefined.
            bool hasMouse = this.mInputManager.HasMouseController();
            // mode comes from the skill definition and currentMode from the selection. Either one
            // being Undefined hides the button.
            SkillMode currentMode = this.mSelection.SkillMode.Value;
            if (hasMouse || !hasTargets || mode == SkillMode.Undefined || currentMode == SkillMode.Undefined)
            {
                this.SetSkillConfirmationButtonActive(false);
            }
            else
            {
                this.SetSkillConfirmationButtonActive(true);
            }
        }

        /// <summary>
        /// Passes -1 to the selection, which clears the skill choice through the selection's own
        /// index handling.
        /// </summary>
        public void DeselectSkill()
        {
            this.mSelection.SelectSkillByIndex(-1);
        }

        /// <summary>
        /// Each public select method ignores requests when the active entity is not controlled by
        /// this player, is dead or unconscious, or is blissed.
        /// </summary>
        public void SelectSkillByTag(string tag)
        {
            if (!this.mSelection.ActiveEntity.IsControlledByMyPlayer || this.mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious()
                || this.mSelection.ActiveEntity.Entity.IsAgentBlissed())
            {
                return;
            }

            SkillDefinition skillDefinition = this.mSkillSystem.GetSkillByTag(this.mSelection.ActiveEntity.Entity, tag);

            if (skillDefinition == null)
            {
                return;
            }

            // A definition without a button on the bar gives null, which SelectOrHighlightSkill
            // ignores.
            Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);
            this.SelectOrHighlightSkill(skill);
        }

        public void SelectSkillById(int gamelogicId)
        {
            if (!this.mSelection.ActiveEntity.IsControlledByMyPlayer || this.mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious()
                || this.mSelection.ActiveEntity.Entity.IsAgentBlissed())
            {
                return;
            }

            SkillDefinition skillDefinition = this.mSkillSystem.GetSkillById(gamelogicId);

            if (skillDefinition == null)
            {
                return;
            }

            Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);
            this.SelectOrHighlightSkill(skill);
        }

        public void SelectSkillByIndex(int index)
        {
            if (!this.mSelection.ActiveEntity.IsControlledByMyPlayer || this.mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious()
                || this.mSelection.ActiveEntity.Entity.IsAgentBlissed())
            {
                return;
            }

            // Indexes the flat list returned by GetAllSkills. Indices at or beyond its count are
            // ignored.
            List<Skill> skills = this.mSkillbar.GetAllSkills();

            if (index >= skills.Count)
            {
                return;
            }

            Skill skill = skills[index];

            if (skill == null)
            {
                return;
            }

            this.SelectOrHighlightSkill(skill);
        }

        /// <summary>
        /// Valid skills are selected. Invalid ones enter invalid mode through their toggle instead
        /// of becoming the active skill.
        /// </summary>
        private void SelectOrHighlightSkill(Skill skill)
        {
            if (skill == null)
            {
                return;
            }

            if (skill.IsValid())
            {
                this.SelectSkill(skill);
            }
            else
            {
                this.EnterInvalidMode(skill);
            }
        }

        /// <summary>
        /// With no active skill, the first skill on the bar is used. Otherwise the bar steps by
        /// offset from the current skill and wraps around.
        /// </summary>
        public void ChangeSkill(int offset)
        {
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;
            if (skillDefinition == null)
            {
                Skill enabledSkill = this.mSkillbar.GetAllSkills().First();
                this.SelectOrHighlightSkill(enabledSkill);
            }
            else
            {
                Skill currentActiveSkill = this.mSkillbar.GetSkillByDefinition(skillDefinition);
                Skill skill = this.GetNextSkill(currentActiveSkill, offset);
                this.SelectOrHighlightSkill(skill);
            }
        }

        /// <summary>
        /// Wraps the index around the bar. With 5 skills, index 0 and offset -1 give -1, then 5 +
        /// -1 = 4, and 4 % 5 = 4, the last skill. Index 4 with offset +1 gives 5 % 5 = 0.
        /// </summary>
        private Skill GetNextSkill(Skill skill, int offset)
        {
            List<Skill> skills = this.mSkillbar.GetAllSkills();

            int index = skills.IndexOf(skill);
            index = index + offset;

            if (index < 0)
            {
                index = skills.Count + index;
            }

            index %= skills.Count;

            return skills[index];
        }

        private void EnterInvalidMode(Skill skill)
        {
            skill.EnterInvalidModeAndSetToggle();
        }

        /// <summary>
        /// Creates one SkillGroup per config in list order and adds it to mSkillbar. The hero skill
        /// group goes under the rage group's parent with rage spacing, and every other group goes
        /// under the AP group's parent.
        /// </summary>
        private void InitializeSkillGroups()
        {
            foreach (SkillGroupConfig skillGroupConfig in this.mSkillGroupConfigs)
            {
                var skillGroup = new SkillGroup(skillGroupConfig, this.mSelection, this);

                int groupId = skillGroupConfig.GroupId;
                if (groupId == GameLogicIDs.SkillGroups.HeroSkillGroup)
                {
                    skillGroup.Init(this.mSkillsView.RageSkillGroup.RectTransform.parent, this.mToggleGroupHandler, this.mSkillsView.RageSpacing);
                }
                else
                {
                    skillGroup.Init(this.mSkillsView.APSkillGroup.RectTransform.parent, this.mToggleGroupHandler, this.mSkillsView.APSpacing);
                }
                this.mSkillbar.Add(skillGroup);
            }
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            this.UpdateSkillbarVisibility();
        }

        /// <summary>
        /// Picks the first matching state. With no visual entity, the panel and bar are hidden. An
        /// entity not controlled by this player, or one that is unconscious or blissed, shows a
        /// message instead of the bar. Only the final branch rebinds to the entity and refreshes
        /// the bar.
        /// </summary>
        private void UpdateSkillbarVisibility()
        {
            if (this.mSelection.ActiveEntity.VisualEntity == null)
            {
                this.mSkillsView.IndicatorPanel.gameObject.SetActive(false);
                this.mSkillsView.SkillBar.gameObject.SetActive(false);
                return;
            }

            if (!this.mSelection.ActiveEntity.IsControlledByMyPlayer)
            {
                this.mSkillsView.IndicatorPanel.gameObject.SetActive(true);
                this.mSkillsView.IndicatorPanel.Text.Text = LocalizationManager.Translate("Misc.MercNotControlledBYYou");
                this.mSkillsView.SkillBar.gameObject.SetActive(false);
            }
            else if (this.mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious())
            {
                this.mSkillsView.IndicatorPanel.gameObject.SetActive(true);
                this.mSkillsView.IndicatorPanel.Text.Text = LocalizationManager.Translate("Misc.MercIsUnconscious");
                this.mSkillsView.SkillBar.gameObject.SetActive(false);
            }
            else if (this.mSelection.ActiveEntity.Entity.IsAgentBlissed())
            {
                this.mSkillsView.IndicatorPanel.gameObject.SetActive(true);
                this.mSkillsView.IndicatorPanel.Text.Text = LocalizationManager.Translate("Misc.MercIsBlissed");
                this.mSkillsView.SkillBar.gameObject.SetActive(false);
                this.mGlyphBarUiController.Show(false);
            }
            else if (!this.mSelection.HasAnyOfMyControlledEntitiesStandardActionsLeft() && this.mMultiplayerManager.IsMultiplayerGame && this.mMissionViewModel is BattleViewModel)
            {
                this.mSkillsView.SkillBar.gameObject.SetActive(false);
                this.mGlyphBarUiController.Show(false);
            }
            else
            {
                this.mSkillsView.IndicatorPanel.gameObject.SetActive(false);
                this.mSkillsView.SkillBar.gameObject.SetActive(true);
                this.mGlyphBarUiController?.Show(true);
                this.BindToEntity(this.mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);
                this.mSkillbar.Update();
            }
        }

        /// <summary>
        /// Reacts only when a target entity and an active skill both exist. It highlights that
        /// skill's button and rebuilds the panel for the new target.
        /// </summary>
        private void OnTargetChanged(object sender, EventArgs e)
        {
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;

            if (this.mSelection.CurrentTarget.Entity != null && skillDefinition != null)
            {
                Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);
                if (skill != null)
                {
                    skill.SelectVisually();
                }

                this.SetSkillInfoFromDefinition(skillDefinition);
            }
        }

        /// <summary>
        /// Always refreshes the bar when there is a visual entity. The info panel is driven from
        /// here only while the selection's skill mode is Undefined.
        /// </summary>
        private void OnMousePositionSkillResultChanged(object sender, EventArgs e)
        {
            if (this.mSelection.ActiveEntity.VisualEntity == null)
            {
                return;
            }

            this.mSkillbar.Update();

            if (this.mSelection.SkillMode.Value == SkillMode.Undefined)
            {
                ActiveSkill activeSkill = sender as ActiveSkill;

                if (activeSkill != null && activeSkill.LastMousePositionEvaluatorResult != null)
                {
                    // The count is of cost conditions. The panel is shown when every failure is a
                    // cost, when the evaluation succeeded, or when failure details exist, and
                    // hidden otherwise.
                    int failedNonCostConditions = activeSkill.LastMousePositionEvaluatorResult.FailedConditions.OfType<IActivityCost<ActivityParameters>>().Count();
                    int failedConditions = activeSkill.LastMousePositionEvaluatorResult.FailedConditions.Count();

                    if (failedNonCostConditions == failedConditions
                        || activeSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful
                        || activeSkill.LastMousePositionEvaluatorResult.FailedConditionDetails.IsNotEmpty())
                    {
                        this.SetSkillInfoFromActiveSkill();
                    }
                    else
                    {
                        this.SetSkillInfoActive(false);
                    }
                }
                else
                {
                    this.SetSkillInfoActive(false);
                }
            }
        }

        /// <summary>
        /// Binding callback for a newly available skill. Only groups whose config has
        /// VariableSlotCount and a matching group id can receive it, and otherwise the result is
        /// null. The new button is set up under the group's view, added and reordered, and its view
        /// is returned to the binding.
        /// </summary>
        private SkillToggleView CreateSkillButton(SkillDefinition definition, BindingRepository bindingRepository)
        {
            SkillGroupConfig skillGroupConfig = this.mSkillGroupConfigs.FirstOrDefault(c => c.VariableSlotCount && c.GroupId == definition.SkillGroupId);

            if (skillGroupConfig == null)
            {
                return null;
            }

            SkillGroup skillGroup = this.mSkillbar.GetSkillGroupByConfig(skillGroupConfig);
            if (skillGroup == null)
            {
                return null;
            }

            RectTransform rectTransform = skillGroup.View.RectTransform;

            var summarySkill = new Skill(this.mSelection, this, definition);
            summarySkill.Init(rectTransform, string.Format("{0}", definition.Name), this.mToggleGroupHandler);
            summarySkill.UpdateProperties();

            skillGroup.Add(summarySkill);
            skillGroup.ReorderSkillButtons();

            return summarySkill.View;
        }

        /// <summary>
        /// Binding callback for a removed skill. A null view means no button was created, so there
        /// is nothing to remove.
        /// </summary>
        private void DeleteSkillButton(SkillDefinition skillDefinition, SkillToggleView view)
        {
            if (view == null)
            {
                return;
            }

            Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);
            if (skill != null)
            {
                var skillGroup = this.mSkillbar.GetSkillGroupOfSkill(skill);

                if (skillGroup != null)
                {
                    skillGroup.DeleteSkill(skill);
                }
            }
        }

        /// <summary>
        /// A null skill falls back to the default skill, which also clears the current target.
        /// </summary>
        public void SelectSkill(Skill skill)
        {
            if (skill != null)
            {
                skill.Select();
            }
            else
            {
                this.SelectDefaultSkill();
            }
        }

        /// <summary>
        /// Turns all toggles off when the new active skill is null or a move skill. Other changes
        /// leave the toggles to the skill buttons.
        /// </summary>
        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            SkillDefinition givenActivatedSkill = this.mSelection.ActiveEntity.ActiveSkill.Skill;
            var promisingAttackMode = this.mSelection.IsPromisingAttackMode();
            if (givenActivatedSkill == null || this.IsMoveSkill(givenActivatedSkill))
            {
                this.mToggleGroupHandler.SetAllTogglesOff();
            }
        }

        /// <summary>
        /// Highlights the button without selecting it again, and does nothing when the active skill
        /// has no button.
        /// </summary>
        private void HiglightCurrentSkill()
        {
            SkillDefinition skillDefinition = this.mSelection.ActiveEntity.ActiveSkill.Skill;

            if (skillDefinition != null)
            {
                Skill skill = this.mSkillbar.GetSkillByDefinition(skillDefinition);

                if (skill != null)
                {
                    skill.SelectVisually();
                }
            }
        }

        /// <summary>
        /// Removes the same five event handlers the constructor added, then disposes the input
        /// registration, the skill bar and the action point controller. The base class is disposed
        /// last.
        /// </summary>
        public override void Dispose()
        {
            this.mCharacterBindingRepository.Dispose();

            this.mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= this.OnMousePositionSkillResultChanged;
            this.mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= this.OnActiveSkillChanged;
            this.mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged -= this.OnSkillConfigurationChanged;
            this.mSelection.ActiveEntity.OnActiveEntityChanged -= this.OnActiveEntityChanged;
            this.mSelection.CurrentTarget.OnTargetChanged -= this.OnTargetChanged;

            this.mInputActionList.Dispose();

            this.mSkillbar.Dispose();
            this.mActionPointsUiController.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Shows or hides the action point controller together with this bar.
        /// </summary>
        public override void Show(bool active)
        {
            base.Show(active);
            this.mActionPointsUiController.Show(active);
        }
    }
}
