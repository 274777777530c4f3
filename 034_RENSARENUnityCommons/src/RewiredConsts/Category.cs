#pragma warning disable 1591 // ignore XML comment warnings for constants
namespace RewiredConsts {
    public static class Category {
        /// <summary>
        /// Default is 0, like every Default in Layout.
        /// </summary>
        public const int Default = 0;
        public const int Debug = 13;
        public const int DebugMenu = 62;
        public const int ContextMenu = 17;
        public const int OptionsMenu = 20;
        public const int DetailOptionsMenu = 67;
        public const int MenuBar = 30;
        /// <summary>
        /// Inventory is 46, while its named sub-categories are spread over 21, 22, 23, 28, 45, 55
        /// and 56, so a shared name prefix does not mean a shared numeric range.
        /// </summary>
        public const int Inventory = 46;
        public const int InventoryGeneral = 21;
        public const int InventoryClose = 56;
        public const int InventoryMove = 45;
        public const int InventoryTrade = 22;
        public const int InventoryPickedItem = 28;
        public const int InventorySplitItem = 23;
        public const int BattleCycleTargets = 35;
        public const int BattleCycleMovement = 38;
        public const int BattleCamera = 58;
        public const int BattleCameraAdvanced = 36;
        public const int BattleSelectTargetByIndex = 40;
        public const int BattleMoveCursor = 42;
        /// <summary>
        /// The Battle-prefixed ids span 35 to 63, with other categories such as WorldMap at 47
        /// falling in between.
        /// </summary>
        public const int BattleAll = 37;
        public const int BattleOpenInventory = 57;
        public const int BattleOpenMenu = 59;
        public const int BattleAllSkillModes = 41;
        public const int BattleSkillModeAttack = 43;
        public const int BattleModeInteraction = 44;
        public const int BattleCinemaScope = 63;
        public const int WorldMap = 47;
        public const int WorldMapMove = 54;
        public const int WorldMapOpenInventory = 53;
        public const int WorldMapDebug = 48;
        public const int RestingSkillSelection = 49;
        public const int RestingTargetSelection = 50;
        public const int RebelMenu = 51;
        public const int RebelSkillExecution = 52;
        /// <summary>
        /// Listed with the resting entries, but numbered 55, next to InventoryClose at 56.
        /// </summary>
        public const int InventoryTradeResting = 55;
        public const int Screenshots = 60;
        public const int ConfirmOrCancelDialog = 61;
        public const int DialogueSelection = 64;
        public const int TutorialMessageDialog = 65;
        public const int IsBusyMap = 66;
        public const int PlatformNotification = 68;
    }
}
