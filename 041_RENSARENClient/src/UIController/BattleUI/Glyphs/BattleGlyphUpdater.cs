/*
 * Keeps the battle glyph bar in step with the selected entity and its active skill. It registers
 * visibility predicates for four actions and rewrites glyph labels when selection or input events
 * fire. The predicates read the live selection each time they are called, and the handlers decide
 * which glyphs to refresh. Context-skill changes refresh the interact glyph, and mouse-position
 * results refresh the confirm glyph and the active skill's name. Entity, skill, configuration or
 * controller changes refresh the movement-mode and skill-configuration labels. Dispose removes
 * each handler the constructor added, so the selection and input manager stop calling into this
 * object.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
namespace RENSAREN.Client.UIController.BattleUI.Glyphs
{
    using System;
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using RENSAREN.Client.Visualization;
    using RENSAREN.UnityCommons.Input;

    public class BattleGlyphUpdater : IDisposable
    {
        /// <summary>
        /// Return codes of IsAimingOrFullAuto, which UpdateSkillConfigLocalization maps to three
        /// label keys.
        /// </summary>
        private const int SKILL_TYPE_NONE = 0;
        private const int SKILL_TYPE_AIMING = 1;
        private const int SKILL_TYPE_FULLAUTO = 2;
        /// <summary>
        /// Action id whose glyph label UpdateGlyphLocalizationFromActiveSkill sets to the active
        /// skill's name.
        /// </summary>
        private const int ACTIVE_SKILL_NAME_ACTION_ID = 236;
        private readonly GlyphBarUiController mGlyphBar;
        private readonly ISelection mSelection;
        private readonly IStaticData mStaticData;
        private readonly IInputManager mInputManager;

        public BattleGlyphUpdater(
            ISelection selection,
            GlyphBarUiController glyphBarUiController,
            IStaticData data,
            IInputManager inputManager)
        {
            mSelection = selection;
            mGlyphBar = glyphBarUiController;
            mStaticData = data;
            mInputManager = inputManager;

            // Each predicate reads the current selection when it is called; the handlers below
            // call UpdateGlyphVisibility for the matching action after the state it reads has
            // changed.
            mGlyphBar.SetVisibilityPredicate(RewiredConsts.Action.BattleModeInteraction_Interact, HasAnyContextSkills);
            mGlyphBar.SetVisibilityPredicate(RewiredConsts.Action.BattleAllSkillModes_Confirm, IsSkillSuccessfull);
            mGlyphBar.SetVisibilityPredicate(RewiredConsts.Action.BattleAll_CycleMovementMode, IsDefaultSkillSelected);
            mGlyphBar.SetVisibilityPredicate(RewiredConsts.Action.BattleAllSkillModes_CycleSkillConfig, HasAnySkillConfigsToCycle);

            mSelection.ActiveEntity.ActiveBattleContextSkills.OnAvailableSkillsChanged += OnAvailableContextSkillsChanged;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += OnSkillResultChanged;
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged += OnSkillConfigChanged;

            // A controller switch only refreshes the movement-mode label; the input type passed in
            // is ignored.
            mInputManager.ActiveControllerChanged += UpdateGlyphLocalization;
        }

        private void UpdateGlyphLocalization(InputType type)
        {
            mGlyphBar.UpdateGlyphLocalization(RewiredConsts.Action.BattleAll_CycleMovementMode, GetPlayerMoveConfigName());
        }

        public void Dispose()
        {
            mInputManager.ActiveControllerChanged -= UpdateGlyphLocalization;
            mSelection.ActiveEntity.ActiveBattleContextSkills.OnAvailableSkillsChanged -= OnAvailableContextSkillsChanged;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= OnSkillResultChanged;
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged -= OnSkillConfigChanged;
        }
        private bool HasAnySkillConfigsToCycle()
        {
            // No active skill means nothing to cycle; otherwise more than one configuration is
            // required, so a skill with a single configuration hides the cycle glyph.
            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
                return false;

            var skillId = mSelection.ActiveEntity.ActiveSkill.Skill.Id;

            SkillDefinition def;
            return mStaticData.GameData.Skills.TryGet(skillId, out def) && def.Configurations != null && def.Configurations.Count > 1;
        }
        private bool IsDefaultSkillSelected()
        {
            // Drives the movement-mode glyph, which is only visible while the active skill is the
            // default one.
            return mSelection.ActiveEntity.ActiveSkill.Skill != null && mSelection.ActiveEntity.ActiveSkill.IsDefaultSkillSelected;
        }

        private void OnSkillConfigChanged(object sender, EventArgs e)
        {
            mGlyphBar.UpdateGlyphLocalization(RewiredConsts.Action.BattleAll_CycleMovementMode, GetPlayerMoveConfigName());
        }

        private string GetPlayerMoveConfigName()
        {
            // Returns the label for the movement-mode cycle glyph, or an empty string when there
            // is no entity, no player move definition or no configuration at the chosen index.
            var playerEntity = mSelection.ActiveEntity.Entity;
            if (playerEntity == null)
                return string.Empty;

            //setup the cur move conf name
            SkillDefinition skillDefinition;
            if(mStaticData.GameData.Skills.TryGet(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.Activities.PlayerMove, out skillDefinition ))
            {
                var selectedMove = skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, playerEntity);
                // Flips the stored index so that 0 becomes 1 and any other value becomes 0. A
                // stored config of 0 shows Configurations[1].Name, and 1 shows
                // Configurations[0].Name, so the label names the configuration that is not
                // currently stored.
                selectedMove = selectedMove == 0 ? 1 : 0;

                // Guards the flipped index, so a player move with a single configuration yields an
                // empty label when the stored index is 0.
                if(selectedMove < skillDefinition.Configurations.Count)
                {
                    return skillDefinition.Configurations[selectedMove].Name;
                }             
            }

            return string.Empty;
        }

        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            UpdateGlyphLocalizationFromActiveSkill(ACTIVE_SKILL_NAME_ACTION_ID, false);
            // Switching skills can change whether the default skill is selected, so the
            // movement-mode glyph's visibility is re-evaluated here.
            mGlyphBar.UpdateGlyphVisibility(RewiredConsts.Action.BattleAll_CycleMovementMode);
            UpdateSkillConfigLocalization(RewiredConsts.Action.BattleAllSkillModes_CycleSkillConfig);
        }

        private void UpdateSkillConfigLocalization(int actionId)
        {
            switch (IsAimingOrFullAuto())
            {
                case SKILL_TYPE_AIMING:
                    mGlyphBar.UpdateGlyphLocalization(actionId, "InputActions.BattleAllSkillModes.Aim");
                    break;
                case SKILL_TYPE_FULLAUTO:
                    mGlyphBar.UpdateGlyphLocalization(actionId, "InputActions.BattleAllSkillModes.Fullauto");
                    break;
                default:
                    mGlyphBar.UpdateGlyphLocalization(actionId, "InputActions.BattleAllSkillModes.CycleSkillConfig");
                    break;
            }
        }

        // 0 = is neither, 1 = aiming, 2 = fullauto
        private int IsAimingOrFullAuto()
        {
            var shouldShowAimingButtonLocalization = SKILL_TYPE_NONE;
            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
                return shouldShowAimingButtonLocalization;

            var playerEntity = mSelection.ActiveEntity.Entity;
            if (playerEntity == null)
                return shouldShowAimingButtonLocalization;

            var skillDefinitionId = mSelection.ActiveEntity.ActiveSkill.Skill.Id;
            SkillDefinition skillDefinition;
            if (mStaticData.GameData.Skills.TryGet(skillDefinitionId, out skillDefinition))
            {
                var selectedConfiguration = skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, playerEntity);
                // An out-of-range stored index falls through to SKILL_TYPE_NONE, which selects the
                // generic cycle label.
                if (selectedConfiguration < skillDefinition.Configurations.Count)
                {
                    var configuration = skillDefinition.Configurations[selectedConfiguration];
                    var containsAimMultiplier = configuration.ActivityContext.HasNumber(TriggerActivity.SkillParameters.AimMultiplier);
                    var containsAdditionalBullets = configuration.ActivityContext.HasNumber(TriggerActivity.SkillParameters.AdditionalBullets);
                    // Both AimMultiplier and AdditionalBullets give full-auto, AimMultiplier alone
                    // gives aiming, and AdditionalBullets alone or neither stays none.
                    if (containsAimMultiplier && containsAdditionalBullets)
                    {
                        shouldShowAimingButtonLocalization = SKILL_TYPE_FULLAUTO;
                    }
                    else if (containsAimMultiplier)
                    {
                        shouldShowAimingButtonLocalization = SKILL_TYPE_AIMING;
                    }
                }
            }

            return shouldShowAimingButtonLocalization;
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            UpdateGlyphLocalizationFromActiveSkill(ACTIVE_SKILL_NAME_ACTION_ID, false);
            // Unlike a skill change, an entity change refreshes the movement-mode label, because
            // the stored player move configuration is read per entity.
            mGlyphBar.UpdateGlyphLocalization(RewiredConsts.Action.BattleAll_CycleMovementMode, GetPlayerMoveConfigName());
            UpdateSkillConfigLocalization(RewiredConsts.Action.BattleAllSkillModes_CycleSkillConfig);
        }

        private void OnSkillResultChanged(object sender, EventArgs e)
        {
            // The confirm glyph's predicate reads the new result, so its visibility is refreshed
            // first; the skill name label is updated only once a result exists.
            mGlyphBar.UpdateGlyphVisibility(RewiredConsts.Action.BattleAllSkillModes_Confirm);
            UpdateGlyphLocalizationFromActiveSkill(ACTIVE_SKILL_NAME_ACTION_ID, true);
        }

        private bool IsSkillSuccessfull()
        {
            // True only when there is an active skill and its last mouse-position evaluation
            // exists and reports success.
            return mSelection.ActiveEntity.ActiveSkill.Skill != null && mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult != null && mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful;
        }

        private bool HasAnyContextSkills()
        {
            return mSelection.ActiveEntity.ActiveBattleContextSkills.AvailableSkills.Any();
        }

        private void OnAvailableContextSkillsChanged()
        {
            mGlyphBar.UpdateGlyphVisibility(RewiredConsts.Action.BattleModeInteraction_Interact);
        }

        private void UpdateGlyphLocalizationFromActiveSkill(int gameActionId, bool checkResult)
        {
            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
                return;

            var evaluateResult = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            // With checkResult false, as in the skill and entity handlers, the label is written
            // even before any mouse-position result exists.
            if (checkResult && evaluateResult == null)
                return;

            mGlyphBar.UpdateGlyphLocalization(gameActionId, mSelection.ActiveEntity.ActiveSkill.Skill.Name);
        }
    }
}
