using RewiredConsts;

namespace RENSAREN.UnityCommons.Input.InputMaps
{
    /// <summary>
    /// The Rewired map categories that the input maps switch on, under the names the maps use. The
    /// values are the category ids of RewiredConsts.Category: where a map's name and a category's
    /// name differ, the category holding the actions of that name is taken (ZoomButtons is the
    /// camera category with Zoom and Rotate, ConfirmTargetButton the skill modes' Confirm, ...).
    /// </summary>
    public static class InputCategories
    {
        public enum CategoryActions
        {
            DefaultInputMap = Category.Default,
            AlwaysActive = Category.Screenshots,
            IsBusyMap = Category.IsBusyMap,
            ContextMenu = Category.ContextMenu,
            OptionsMenu = Category.OptionsMenu,
            DetailOptionsMenu = Category.DetailOptionsMenu,
            Debug = Category.Debug,
            DebugMenu = Category.DebugMenu,
            ConfirmOrCancelDialog = Category.ConfirmOrCancelDialog,
            PlatformNotification = Category.PlatformNotification,
            DialogSelection = Category.DialogueSelection,
            TutorialMessageDialog = Category.TutorialMessageDialog,

            // Battle: the camera, the skill modes, target cycling and the menu.
            ZoomButtons = Category.BattleCamera,
            BattleRotation = Category.BattleCamera,
            BattleMovement = Category.BattleCameraAdvanced,
            ConfirmTargetButton = Category.BattleAllSkillModes,
            BattleSkillModeAttack = Category.BattleSkillModeAttack,
            BattleSkillModeOverwatch = Category.BattleAll,
            BattleSkillModeFriendly = Category.BattleAll,
            BattleNextTarget = Category.BattleCycleTargets,
            BattleShowTargets = Category.BattleSelectTargetByIndex,
            BattleInGameMenu = Category.BattleOpenMenu,
            BattleSpeedupButton = Category.BattleCinemaScope,
            BattleInteraction = Category.BattleModeInteraction,
            CinemaScopeSkip = Category.BattleCinemaScope,

            // Inventory and trading.
            InventoryAction = Category.Inventory,
            CancelAbility = Category.InventoryClose,
            PickupItemAction = Category.InventoryGeneral,
            LootBagAction = Category.InventoryMove,
            TradeLootButton = Category.InventoryTrade,
            LockItemHold = Category.InventoryPickedItem,
            SplitItem = Category.InventorySplitItem,

            // World map, resting and the rebels.
            WorldMap = Category.WorldMap,
            WorldMapMovement = Category.WorldMapMove,
            WorldMapInGameMenu = Category.WorldMap,
            WorldMapRotation = Category.WorldMapMove,
            WorldMapInventory = Category.WorldMapOpenInventory,
            ResumeMenu = Category.RestingSkillSelection,
            ResumeTargetSelection = Category.RestingTargetSelection,
            RebelMenu = Category.RebelMenu,
            RebelSkillExecution = Category.RebelSkillExecution
        }
    }
}
