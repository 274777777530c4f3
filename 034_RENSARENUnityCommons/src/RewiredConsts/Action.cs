/*
 * Maps Rewired input actions to fixed integer IDs, each tagged through the ActionIdFieldInfo
 * attribute with a category and a friendlyName. Code that needs an action ID reads one of these
 * constants rather than writing the number. Because the fields are const, C# copies each value
 * into every calling assembly at compile time, so changing a number takes effect only in code that
 * is rebuilt. The IDs are neither sorted nor contiguous in the listing, and the same friendlyName
 * recurs across categories. A suffix digit on the field name keeps each C# identifier distinct
 * while the attribute text stays shared.
 */
namespace RewiredConsts
{
    /// <summary>
    /// Holds only const fields, so nothing is created or initialized at run time. If a file also
    /// has using System, the bare name Action is ambiguous with the System.Action delegate, and
    /// such a file must write RewiredConsts.Action or declare an alias.
    /// </summary>
    public static class Action
    {
        /// <summary>
        /// IDs 0 to 3 form the only run that starts at zero. The Default category then jumps to 38,
        /// 47, 48 and 330, so treating Default as a range beginning at 0 would take in actions from
        /// other categories.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="UIVertical")]
        public const int Default_UIVertical = 0;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="UIHorizontal")]
        public const int Default_UIHorizontal = 1;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="UISubmit")]
        public const int Default_UISubmit = 2;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="UICancel")]
        public const int Default_UICancel = 3;
        /// <summary>
        /// The left, right and middle mouse buttons are 38, 39 and 40, so 38 + i covers i = 0 to 2.
        /// The next value, 41, is AnyKey, and it is not a fourth mouse button.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="LeftMouseButton")]
        public const int Default_LeftMouseButton = 38;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="RightMouseButton")]
        public const int Default_RightMouseButton = 39;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="MiddleMouseButton")]
        public const int Default_MiddleMouseButton = 40;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="AnyKey")]
        public const int Default_AnyKey = 41;
        /// <summary>
        /// This attribute's friendlyName is Action0, and the next one's is Action1; neither matches
        /// its field name. A search of the attribute strings for MouseVertical or MouseHorizontal
        /// finds nothing, and code reaches these actions only through the values 47 and 48.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="Action0")]
        public const int Default_MouseVertical = 47;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="Action1")]
        public const int Default_MouseHorizontal = 48;
        /// <summary>
        /// At 330 this value lies between ContextMenuCloseAndOpenMenu (329) and ConfirmIfHovered
        /// (331), both of other categories. Only the attribute places an action in a category; the
        /// number does not.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Default", friendlyName="MouseWheel")]
        public const int Default_MouseWheel = 330;
        /// <summary>
        /// The Debug IDs are 17, 18, 61, 208, 209, 332, 350 and 362, spread over the whole range.
        /// No numeric bound such as id &lt; 100 separates debug actions from the rest.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="DebugKey")]
        public const int Debug_DebugKey = 17;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="QuickStartMission")]
        public const int Debug_QuickStartMission = 18;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="SwapMouseInput")]
        public const int Debug_SwapMouseInput = 61;
        /// <summary>
        /// The PC and console openers are two IDs, 208 and 209. A handler that checks only one of
        /// them does not respond to input bound to the other.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="OpenDebugMenuOnPC")]
        public const int Debug_OpenDebugMenuOnPC = 208;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="OpenDebugMenuOnConsole")]
        public const int Debug_OpenDebugMenuOnConsole = 209;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="AIDebugSelection")]
        public const int Debug_AIDebugSelection = 332;
        /// <summary>
        /// The friendlyName "Toggle UI" contains a space, while the field name uses an underscore.
        /// A string comparison against the field name therefore does not match the attribute text.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="Toggle UI")]
        public const int Debug_Toggle_UI = 350;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Debug", friendlyName="ToggleDebugInfo")]
        public const int Debug_ToggleDebugInfo = 362;
        /// <summary>
        /// The OptionsMenu IDs are 149, 200, 201, 334, 351 and 358 to 361. The close action sits
        /// far below the others, so a range check from 200 upward would leave it out.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="OptionsMenuClose")]
        public const int OptionsMenu_OptionsMenuClose = 149;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="OptionsVertical")]
        public const int OptionsMenu_OptionsVertical = 200;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="OptionsHorizontal")]
        public const int OptionsMenu_OptionsHorizontal = 201;
        /// <summary>
        /// SwitchProfile (334) and DeleteSavegame (351) are interleaved by value with IDs from
        /// other categories, such as 350 (Debug Toggle UI) and 352 (ConfirmDialogReleased).
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="SwitchProfile")]
        public const int OptionsMenu_SwitchProfile = 334;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="DeleteSavegame")]
        public const int OptionsMenu_DeleteSavegame = 351;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="RevertSettings")]
        public const int OptionsMenu_RevertSettings = 358;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="ApplySettings")]
        public const int OptionsMenu_ApplySettings = 359;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="StartGame")]
        public const int OptionsMenu_StartGame = 360;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="OptionsMenu", friendlyName="OptionsMultiplayer")]
        public const int OptionsMenu_OptionsMultiplayer = 361;
        /// <summary>
        /// Close, vertical and horizontal are consecutive at 115 to 117, but Confirm is 177 and
        /// CloseAndOpenMenu is 329. Offsets from 115 reach only the first three.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ContextMenu", friendlyName="ContextMenuClose")]
        public const int ContextMenu_ContextMenuClose = 115;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ContextMenu", friendlyName="ContextMenuVertical")]
        public const int ContextMenu_ContextMenuVertical = 116;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ContextMenu", friendlyName="ContextMenuHorizontal")]
        public const int ContextMenu_ContextMenuHorizontal = 117;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ContextMenu", friendlyName="ContextMenuConfirm")]
        public const int ContextMenu_ContextMenuConfirm = 177;
        /// <summary>
        /// This combined action has its own ID, 329. It is not ContextMenuClose (115) together with
        /// a separate open-menu action, so a handler for 115 alone does not see it.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ContextMenu", friendlyName="ContextMenuCloseAndOpenMenu")]
        public const int ContextMenu_ContextMenuCloseAndOpenMenu = 329;
        /// <summary>
        /// CycleWeapons also exists in BattleAllSkillModes (239) and BattleModeInteraction (257).
        /// The suffix 1 only keeps the identifier unique. The three IDs differ, so code must use
        /// the constant of the category it polls.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Inventory", friendlyName="CycleWeapons")]
        public const int Inventory_CycleWeapons1 = 281;
        /// <summary>
        /// Here Previous comes before Next (342, 343). BattleModeInteraction has NextMerc at 252
        /// and PreviousMerc at 253, and RestingSkillSelection uses 305 for previous and 306 for
        /// next. No fixed plus or minus 1 turns one into the other across categories.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Inventory", friendlyName="PreviousMerc")]
        public const int Inventory_PreviousMerc1 = 342;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Inventory", friendlyName="NextMerc")]
        public const int Inventory_NextMerc1 = 343;
        /// <summary>
        /// PickItem, CloseInventory and InteractWithItem are consecutive at 130 to 132. The rest of
        /// this category jumps to 267, 272 and 340.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="PickItem")]
        public const int InventoryGeneral_PickItem = 130;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="CloseInventory")]
        public const int InventoryGeneral_CloseInventory = 131;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="InteractWithItem")]
        public const int InventoryGeneral_InteractWithItem = 132;
        /// <summary>
        /// SwitchWeaponToMelee is 267 here, 240 in BattleAllSkillModes and 258 in
        /// BattleModeInteraction. These are three separate actions despite the shared friendlyName.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="SwitchWeaponToMelee")]
        public const int InventoryGeneral_SwitchWeaponToMelee1 = 267;
        /// <summary>
        /// CloseInventoryAndOpenMenu (272) is its own action. Reacting to CloseInventory (131) does
        /// not cover it.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="CloseInventoryAndOpenMenu")]
        public const int InventoryGeneral_CloseInventoryAndOpenMenu = 272;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryGeneral", friendlyName="RotatePaperdollHorizontal")]
        public const int InventoryGeneral_RotatePaperdollHorizontal = 340;
        /// <summary>
        /// MoveHorizontal and MoveVertical also appear in BattleCameraAdvanced as 221 and 222.
        /// These inventory versions are 277 and 278, and the suffix 0 tells the fields apart.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryMove", friendlyName="MoveHorizontal")]
        public const int InventoryMove_MoveHorizontal0 = 277;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryMove", friendlyName="MoveVertical")]
        public const int InventoryMove_MoveVertical0 = 278;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTrade", friendlyName="TransferItem")]
        public const int InventoryTrade_TransferItem = 138;
        /// <summary>
        /// Press and release are separate actions, 283 and 284, so code that tracks a held modifier
        /// must read both IDs. This pair happens to be adjacent; the dialog pairs further down are
        /// not.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTrade", friendlyName="ModifyKeyPressed")]
        public const int InventoryTrade_ModifyKeyPressed = 283;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTrade", friendlyName="ModifyKeyReleased")]
        public const int InventoryTrade_ModifyKeyReleased = 284;
        /// <summary>
        /// Next comes before Previous here (344, 345), the reverse of the Inventory merc pair at
        /// 342 and 343.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTrade", friendlyName="NextInventory")]
        public const int InventoryTrade_NextInventory = 344;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTrade", friendlyName="PreviousInventory")]
        public const int InventoryTrade_PreviousInventory = 345;
        /// <summary>
        /// DropItem (139) and Cancel (140) are the only actions in this category. This Cancel is a
        /// different ID from Default_UICancel (3).
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryPickedItem", friendlyName="DropItem")]
        public const int InventoryPickedItem_DropItem = 139;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryPickedItem", friendlyName="Cancel")]
        public const int InventoryPickedItem_Cancel = 140;
        /// <summary>
        /// ConfirmSplit, CloseSplit and ChangeSplitAmount are consecutive at 142 to 144.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventorySplitItem", friendlyName="ConfirmSplit")]
        public const int InventorySplitItem_ConfirmSplit = 142;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventorySplitItem", friendlyName="CloseSplit")]
        public const int InventorySplitItem_CloseSplit = 143;
        /// <summary>
        /// ChangeSplitAmount (144) is a third ID beside Increase and Decrease at 279 and 280. A
        /// handler keyed on one of them does not see the other two.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventorySplitItem", friendlyName="ChangeSplitAmount")]
        public const int InventorySplitItem_ChangeSplitAmount = 144;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventorySplitItem", friendlyName="IncreaseSplitAmount")]
        public const int InventorySplitItem_IncreaseSplitAmount = 279;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventorySplitItem", friendlyName="DecreaseSplitAmount")]
        public const int InventorySplitItem_DecreaseSplitAmount = 280;
        /// <summary>
        /// Zoom and Rotate are 337 and 338. The advanced camera actions below are 220 to 222, in a
        /// different category with values far away.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCamera", friendlyName="Zoom")]
        public const int BattleCamera_Zoom = 337;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCamera", friendlyName="Rotate")]
        public const int BattleCamera_Rotate = 338;
        /// <summary>
        /// CenterOnMerc, MoveHorizontal and MoveVertical are consecutive at 220 to 222.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCameraAdvanced", friendlyName="CenterOnMerc")]
        public const int BattleCameraAdvanced_CenterOnMerc = 220;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCameraAdvanced", friendlyName="MoveHorizontal")]
        public const int BattleCameraAdvanced_MoveHorizontal = 221;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCameraAdvanced", friendlyName="MoveVertical")]
        public const int BattleCameraAdvanced_MoveVertical = 222;
        /// <summary>
        /// Next is 210 and previous is 211.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCycleTargets", friendlyName="BattleNextTarget")]
        public const int BattleCycleTargets_BattleNextTarget = 210;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCycleTargets", friendlyName="BattlePreviousTarget")]
        public const int BattleCycleTargets_BattlePreviousTarget = 211;
        /// <summary>
        /// Here horizontal (246) comes before vertical (247). BattleSkillModeAttack reverses this,
        /// with vertical at 248 and horizontal at 249, so the axis cannot be told from whether the
        /// ID is odd or even, or from a fixed offset.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleMoveCursor", friendlyName="MoveCursorHorizontal")]
        public const int BattleMoveCursor_MoveCursorHorizontal = 246;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleMoveCursor", friendlyName="MoveCursorVertical")]
        public const int BattleMoveCursor_MoveCursorVertical = 247;
        /// <summary>
        /// OpenMenu is 339, but the quick save and load pair is 367 and 368. The WorldMap category
        /// has its own QuickSave and QuickLoad at 369 and 370, so code handling both screens must
        /// check both pairs.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleOpenMenu", friendlyName="OpenMenu")]
        public const int BattleOpenMenu_OpenMenu = 339;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleOpenMenu", friendlyName="QuickSave")]
        public const int BattleOpenMenu_QuickSave = 367;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleOpenMenu", friendlyName="QuickLoad")]
        public const int BattleOpenMenu_QuickLoad = 368;
        /// <summary>
        /// A single ID, 234, stands for selecting a target by index. Skill selection, by contrast,
        /// has one ID per slot.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleSelectTargetByIndex", friendlyName="SelectTargetByIndex")]
        public const int BattleSelectTargetByIndex_SelectTargetByIndex = 234;
        /// <summary>
        /// BattleAll uses the run 223 to 233 plus 285 to 293 and 333. The run is not listed in
        /// value order.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToReload")]
        public const int BattleAll_SwitchToReload = 223;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToOverwatch")]
        public const int BattleAll_SwitchToOverwatch = 224;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToWhistle")]
        public const int BattleAll_SwitchToWhistle = 225;
        /// <summary>
        /// SelectSkill0 is 226, with the stance switches, while SelectSkill1 to SelectSkill9 are
        /// 285 to 293. SelectSkill1 + (n − 1) gives 289 for n = 5 and 293 for n = 9. For n = 0 it
        /// would give 284, which is InventoryTrade_ModifyKeyReleased, so slot 0 must use
        /// SelectSkill0 directly.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill0")]
        public const int BattleAll_SelectSkill0 = 226;
        /// <summary>
        /// SwitchToBurst is 232, yet it is listed between 226 and 227. The order of the fields is
        /// not their numeric order.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToBurst")]
        public const int BattleAll_SwitchToBurst = 232;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToFullAuto")]
        public const int BattleAll_SwitchToFullAuto = 227;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToToggleStance")]
        public const int BattleAll_SwitchToToggleStance = 228;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="OpenInventory")]
        public const int BattleAll_OpenInventory = 229;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToStanceCombat")]
        public const int BattleAll_SwitchToStanceCombat = 230;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SwitchToStanceProne")]
        public const int BattleAll_SwitchToStanceProne = 231;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill1")]
        public const int BattleAll_SelectSkill1 = 285;
        /// <summary>
        /// SelectSkill9 down to SelectSkill2 are listed in falling order, 293 to 286. Only their
        /// values follow the slot number.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill9")]
        public const int BattleAll_SelectSkill9 = 293;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill8")]
        public const int BattleAll_SelectSkill8 = 292;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill7")]
        public const int BattleAll_SelectSkill7 = 291;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill6")]
        public const int BattleAll_SelectSkill6 = 290;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill5")]
        public const int BattleAll_SelectSkill5 = 289;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill4")]
        public const int BattleAll_SelectSkill4 = 288;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill3")]
        public const int BattleAll_SelectSkill3 = 287;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="SelectSkill2")]
        public const int BattleAll_SelectSkill2 = 286;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="CycleMovementMode")]
        public const int BattleAll_CycleMovementMode = 233;
        /// <summary>
        /// The name starts with Debug, but the category is BattleAll. Code that collects actions by
        /// the Debug category does not include 333.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAll", friendlyName="DebugSkillConfigCycle")]
        public const int BattleAll_DebugSkillConfigCycle = 333;
        /// <summary>
        /// Cycling is CycleSkillConfig (235), while stepping is NextSkillConfig (243) and
        /// PreviousSkillConfig (244). These are three independent IDs.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="CycleSkillConfig")]
        public const int BattleAllSkillModes_CycleSkillConfig = 235;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="Confirm")]
        public const int BattleAllSkillModes_Confirm = 236;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="ExitSkillMode")]
        public const int BattleAllSkillModes_ExitSkillMode = 237;
        /// <summary>
        /// Exiting skill mode has three variants: ExitSkillMode (237),
        /// ExitSkillModeAndOpenInventory (238) and ExitSkillModeAndOpenMenu (245). Each variant is
        /// a separate action, not a plain exit followed by a second action.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="ExitSkillModeAndOpenInventory")]
        public const int BattleAllSkillModes_ExitSkillModeAndOpenInventory = 238;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="CycleWeapons")]
        public const int BattleAllSkillModes_CycleWeapons = 239;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="SwitchWeaponToMelee")]
        public const int BattleAllSkillModes_SwitchWeaponToMelee = 240;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="SwitchToNextSkill")]
        public const int BattleAllSkillModes_SwitchToNextSkill = 241;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="SwitchToPreviousSkill")]
        public const int BattleAllSkillModes_SwitchToPreviousSkill = 242;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="NextSkillConfig")]
        public const int BattleAllSkillModes_NextSkillConfig = 243;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="PreviousSkillConfig")]
        public const int BattleAllSkillModes_PreviousSkillConfig = 244;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="ExitSkillModeAndOpenMenu")]
        public const int BattleAllSkillModes_ExitSkillModeAndOpenMenu = 245;
        /// <summary>
        /// ConfirmIfHovered (331) is separate from Confirm (236). A handler for one does not fire
        /// on input bound only to the other.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleAllSkillModes", friendlyName="ConfirmIfHovered")]
        public const int BattleAllSkillModes_ConfirmIfHovered = 331;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleSkillModeAttack", friendlyName="TargetZoneVertical")]
        public const int BattleSkillModeAttack_TargetZoneVertical = 248;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleSkillModeAttack", friendlyName="TargetZoneHorizontal")]
        public const int BattleSkillModeAttack_TargetZoneHorizontal = 249;
        /// <summary>
        /// The run 250 to 266 has no 256. OpenInventory0 is 255 and CycleWeapons0 is 257, so past
        /// 255 the offset from 250 is one more than the field's position in this list.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="Interact")]
        public const int BattleModeInteraction_Interact = 250;
        /// <summary>
        /// Confirm recurs as Confirm0 (251), Confirm1 (294), Confirm2 (308), Confirm3 (313) and
        /// Confirm4 (323), and without a suffix as BattleAllSkillModes_Confirm (236). The suffixes
        /// only keep the names apart and do not match the value order.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="Confirm")]
        public const int BattleModeInteraction_Confirm0 = 251;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="NextMerc")]
        public const int BattleModeInteraction_NextMerc = 252;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="PreviousMerc")]
        public const int BattleModeInteraction_PreviousMerc = 253;
        /// <summary>
        /// EndTurn (254) and EndTurnHold (264) are distinct IDs, and WorldMap has its own EndTurn0
        /// at 296. Reading one does not report the others.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="EndTurn")]
        public const int BattleModeInteraction_EndTurn = 254;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="OpenInventory0")]
        public const int BattleModeInteraction_OpenInventory0 = 255;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="CycleWeapons")]
        public const int BattleModeInteraction_CycleWeapons0 = 257;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="SwitchWeaponToMelee")]
        public const int BattleModeInteraction_SwitchWeaponToMelee0 = 258;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="EnterSkillMode")]
        public const int BattleModeInteraction_EnterSkillMode = 259;
        /// <summary>
        /// Right, Left, Up and Down are the digital camera directions at 260 to 263. The axis-style
        /// camera moves are BattleCameraAdvanced 221 and 222.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="CameraRight")]
        public const int BattleModeInteraction_CameraRight = 260;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="CameraLeft")]
        public const int BattleModeInteraction_CameraLeft = 261;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="CameraUp")]
        public const int BattleModeInteraction_CameraUp = 262;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="CameraDown")]
        public const int BattleModeInteraction_CameraDown = 263;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="EndTurnHold")]
        public const int BattleModeInteraction_EndTurnHold = 264;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="OpenWeaponList")]
        public const int BattleModeInteraction_OpenWeaponList = 265;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleModeInteraction", friendlyName="OpenCoopPingMenu")]
        public const int BattleModeInteraction_OpenCoopPingMenu = 266;
        /// <summary>
        /// FastForwardDialogue (349) is the only action in this category.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="BattleCinemaScope", friendlyName="FastForwardDialogue")]
        public const int BattleCinemaScope_FastForwardDialogue = 349;
        /// <summary>
        /// EndResting here is 328, with suffix 0, while RestingSkillSelection_EndResting is 307.
        /// The two categories do not share an ID for ending rest.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTradeResting", friendlyName="SwitchToRestingSkills")]
        public const int InventoryTradeResting_SwitchToRestingSkills = 327;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="InventoryTradeResting", friendlyName="EndResting")]
        public const int InventoryTradeResting_EndResting0 = 328;
        /// <summary>
        /// WorldMap uses 294 to 299 for its main actions and 369 and 370 for quick save and load.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="Confirm")]
        public const int WorldMap_Confirm1 = 294;
        /// <summary>
        /// This OpenMenu is 295, while the battle OpenMenu is 339. The suffix 0 only separates the
        /// field names.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="OpenMenu")]
        public const int WorldMap_OpenMenu0 = 295;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="EndTurn")]
        public const int WorldMap_EndTurn0 = 296;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="OpenInventory")]
        public const int WorldMap_OpenInventory1 = 297;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="SwitchToRebelMenu")]
        public const int WorldMap_SwitchToRebelMenu = 298;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="SwitchToResting")]
        public const int WorldMap_SwitchToResting = 299;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="QuickSave")]
        public const int WorldMap_QuickSave0 = 369;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMap", friendlyName="QuickLoad")]
        public const int WorldMap_QuickLoad0 = 370;
        /// <summary>
        /// Unlike BattleMoveCursor, which gives horizontal 246 and vertical 247, this category
        /// gives vertical 300 and horizontal 301.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMapMove", friendlyName="MoveCursorVertical")]
        public const int WorldMapMove_MoveCursorVertical0 = 300;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMapMove", friendlyName="MoveCursorHorizontal")]
        public const int WorldMapMove_MoveCursorHorizontal0 = 301;
        /// <summary>
        /// DeselectSkill here is 302, and RebelSkillExecution has its own DeselectSkill0 at 322.
        /// NextSkill (303) differs from BattleAllSkillModes_SwitchToNextSkill (241).
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMapDebug", friendlyName="DeselectSkill")]
        public const int WorldMapDebug_DeselectSkill = 302;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="WorldMapDebug", friendlyName="NextSkill")]
        public const int WorldMapDebug_NextSkill = 303;
        /// <summary>
        /// RestingSkillSelection covers 304 to 310 without a gap. The next category starts at 312,
        /// so 311 is not used in this file.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="LeaveRestingSkillSelection")]
        public const int RestingSkillSelection_LeaveRestingSkillSelection = 304;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="PreviousMerc")]
        public const int RestingSkillSelection_PreviousMerc0 = 305;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="NextMerc")]
        public const int RestingSkillSelection_NextMerc0 = 306;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="EndResting")]
        public const int RestingSkillSelection_EndResting = 307;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="Confirm")]
        public const int RestingSkillSelection_Confirm2 = 308;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="PreviousRestingSkill")]
        public const int RestingSkillSelection_PreviousRestingSkill = 309;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingSkillSelection", friendlyName="NextRestingSkill")]
        public const int RestingSkillSelection_NextRestingSkill = 310;
        /// <summary>
        /// RestingTargetSelection covers 312 to 315, with previous before next.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingTargetSelection", friendlyName="CancelSkill")]
        public const int RestingTargetSelection_CancelSkill = 312;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingTargetSelection", friendlyName="Confirm")]
        public const int RestingTargetSelection_Confirm3 = 313;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingTargetSelection", friendlyName="PreviousTarget")]
        public const int RestingTargetSelection_PreviousTarget = 314;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RestingTargetSelection", friendlyName="NextTarget")]
        public const int RestingTargetSelection_NextTarget = 315;
        /// <summary>
        /// RebelMenu covers 316 to 321. The previous and next pairs for squads and skills each put
        /// previous first.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="PreviousRebelSquad")]
        public const int RebelMenu_PreviousRebelSquad = 316;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="NextRebelSquad")]
        public const int RebelMenu_NextRebelSquad = 317;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="LeaveRebelMenu")]
        public const int RebelMenu_LeaveRebelMenu = 318;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="SelectSkill")]
        public const int RebelMenu_SelectSkill = 319;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="PreviousRebelSkill")]
        public const int RebelMenu_PreviousRebelSkill = 320;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelMenu", friendlyName="NextRebelSkill")]
        public const int RebelMenu_NextRebelSkill = 321;
        /// <summary>
        /// RebelSkillExecution has only the two IDs 322 and 323.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelSkillExecution", friendlyName="DeselectSkill")]
        public const int RebelSkillExecution_DeselectSkill0 = 322;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="RebelSkillExecution", friendlyName="Confirm")]
        public const int RebelSkillExecution_Confirm4 = 323;
        /// <summary>
        /// TakeScreenshot (346) is the only action in this category.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="Screenshots", friendlyName="TakeScreenshot")]
        public const int Screenshots_TakeScreenshot = 346;
        /// <summary>
        /// Confirm and cancel are 347 and 348, and their releases are 352 and 353. 347 + 1 is 348,
        /// CancelDialog, so the release must come from ConfirmDialogReleased and not from an
        /// offset.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ConfirmOrCancelDialog", friendlyName="ConfirmDialog")]
        public const int ConfirmOrCancelDialog_ConfirmDialog = 347;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ConfirmOrCancelDialog", friendlyName="ConfirmDialogReleased")]
        public const int ConfirmOrCancelDialog_ConfirmDialogReleased = 352;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ConfirmOrCancelDialog", friendlyName="CancelDialog")]
        public const int ConfirmOrCancelDialog_CancelDialog = 348;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="ConfirmOrCancelDialog", friendlyName="CancelDialogReleased")]
        public const int ConfirmOrCancelDialog_CancelDialogReleased = 353;
        /// <summary>
        /// The friendlyNames Action0 and Action1 also appear in Default, for IDs 47 and 48. In this
        /// file, category and friendlyName together name each action uniquely, while friendlyName
        /// alone does not.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="DialogueSelection", friendlyName="Action0")]
        public const int DialogueSelection_SelectDialogVertical = 354;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="DialogueSelection", friendlyName="Action1")]
        public const int DialogueSelection_ConfirmDialogSelection = 355;
        /// <summary>
        /// TutorialContinue (356) is the only action in this category.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="TutorialMessageDialog", friendlyName="TutorialContinue")]
        public const int TutorialMessageDialog_TutorialContinue = 356;
        /// <summary>
        /// Here each press is followed directly by its release: 363 and 364 for confirm, 365 and
        /// 366 for cancel. The ConfirmOrCancelDialog pairs do not follow this pattern.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName="PlatformNotification", friendlyName="PlatformConfirm")]
        public const int PlatformNotification_PlatformConfirm = 363;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="PlatformNotification", friendlyName="PlatformConfirmRelease")]
        public const int PlatformNotification_PlatformConfirmRelease = 364;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="PlatformNotification", friendlyName="PlatformCancel")]
        public const int PlatformNotification_PlatformCancel = 365;
        [Rewired.Dev.ActionIdFieldInfo(categoryName="PlatformNotification", friendlyName="PlatformCancelRelease")]
        public const int PlatformNotification_PlatformCancelRelease = 366;
    };
}
