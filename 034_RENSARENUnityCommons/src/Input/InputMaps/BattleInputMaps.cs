/*
 * Shared InputMap definitions for battle states. Each is built from a name equal to its field name
 * and a list of Rewired category ids taken from InputCategories.CategoryActions and cast to int.
 * The nested initializer form adds the ids to the RewiredCategoryIds collection the InputMap
 * already holds instead of replacing it. The fields are static and not readonly, so every user
 * shares the same instances and any change to one is seen everywhere.
 */
namespace RENSAREN.UnityCommons.Input.InputMaps
{
    public static class BattleInputMaps
    {
        /// <summary>
        /// Targeting set for attacks, seven ids in all: zoom, confirm target, the attack, overwatch
        /// and friendly skill modes, next target and rotation. It has no menu, speed-up or movement
        /// categories.
        /// </summary>
        public static InputMap BattleSkillModeAttack = new InputMap("BattleSkillModeAttack")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleSkillModeAttack,
                (int) InputCategories.CategoryActions.BattleSkillModeOverwatch,
                (int) InputCategories.CategoryActions.BattleNextTarget,
                (int) InputCategories.CategoryActions.BattleSkillModeFriendly,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        /// <summary>
        /// Overwatch, SelfSelection, AoE, Shadowwalk and Invalid all carry the same six ids: zoom,
        /// confirm target, in-game menu, speed-up, movement and rotation.
        /// </summary>
        public static InputMap BattleSkillModeOverwatch = new InputMap("BattleSkillModeOverwatch")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        public static InputMap BattleSkillModeSelfSelection = new InputMap("BattleSkillModeSelfSelection")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        public static InputMap BattleSkillModeAoE = new InputMap("BattleSkillModeAoE")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        /// <summary>
        /// Same as BattleSkillModeAttack minus the attack skill-mode category, leaving six ids.
        /// </summary>
        public static InputMap BattleSkillModeFriendly = new InputMap("BattleSkillModeFriendly")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleSkillModeOverwatch,
                (int) InputCategories.CategoryActions.BattleNextTarget,
                (int) InputCategories.CategoryActions.BattleSkillModeFriendly,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        public static InputMap BattleSkillModeShadowwalk = new InputMap("BattleSkillModeShadowwalk")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        /// <summary>
        /// Unlike the skill-mode maps it has no ConfirmTargetButton. It adds show targets and
        /// interaction, plus the overwatch and friendly mode categories, for nine ids in all.
        /// </summary>
        public static InputMap BattleModeInteraction = new InputMap("BattleModeInteraction")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.BattleShowTargets,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleSkillModeOverwatch,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleSkillModeFriendly,
                (int) InputCategories.CategoryActions.BattleRotation,
                (int) InputCategories.CategoryActions.BattleInteraction
            }
        };

        /// <summary>
        /// Same six ids as BattleSkillModeOverwatch.
        /// </summary>
        public static InputMap BattleSkillModeInvalid = new InputMap("BattleSkillModeInvalid")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ZoomButtons,
                (int) InputCategories.CategoryActions.ConfirmTargetButton,
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton,
                (int) InputCategories.CategoryActions.BattleMovement,
                (int) InputCategories.CategoryActions.BattleRotation
            }
        };

        /// <summary>
        /// The last three maps drop zoom and rotation, which every map above includes. Cinema scope
        /// allows only skipping, waiting for all players allows menu and speed-up, and the AI turn
        /// allows only the menu.
        /// </summary>
        public static InputMap BattleCinemaScope = new InputMap("BattleCinemaScope")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.CinemaScopeSkip
            }
        };

        public static InputMap BattleWaitForAllPlayer = new InputMap("BattleWaitForAllPlayer")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.BattleInGameMenu,
                (int) InputCategories.CategoryActions.BattleSpeedupButton
            }
        };

        public static InputMap BattleAITurn = new InputMap("BattleAITurn")
        {
            RewiredCategoryIds =
            {
                (int)InputCategories.CategoryActions.BattleInGameMenu
            }
        };
    }
}
