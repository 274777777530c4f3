/*
 * General-purpose InputMap instances. All but DebugMenu hold a single Rewired category id whose
 * enum member has the same name as the map. The instances are static, shared and not readonly, so
 * every user holds the same object.
 */
namespace RENSAREN.UnityCommons.Input.InputMaps
{
    public static class InputMaps
    {
        /// <summary>
        /// The braces without new add ids to the list the InputMap already exposes rather than
        /// assigning a new one.
        /// </summary>
        public static InputMap DefaultInputMap = new InputMap("DefaultInputMap")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.DefaultInputMap }
        };

        public static InputMap IsBusyMap = new InputMap("IsBusyMap")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.IsBusyMap }
        };

        public static InputMap ContextMenu = new InputMap("ContextMenu")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.ContextMenu }
        };

        public static InputMap OptionsMenu = new InputMap("OptionsMenu")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.OptionsMenu }
        };

        public static InputMap DetailOptionsMenu = new InputMap("DetailOptionsMenu")
        {
            RewiredCategoryIds = { (int) InputCategories.CategoryActions.DetailOptionsMenu }
        };

        public static InputMap Debug = new InputMap("Debug")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.Debug }
        };

        /// <summary>
        /// The only map here with two categories: it carries the Debug category along with
        /// DebugMenu, so it holds everything the Debug map holds plus DebugMenu.
        /// </summary>
        public static InputMap DebugMenu = new InputMap("DebugMenu")
        {
            RewiredCategoryIds = { (int) InputCategories.CategoryActions.Debug , (int)InputCategories.CategoryActions.DebugMenu}
        };

        public static InputMap AlwaysActive = new InputMap("AlwaysActive")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.AlwaysActive }
        };

        public static InputMap ConfirmOrCancelDialog = new InputMap("ConfirmOrCancelDialog")
        {
            RewiredCategoryIds = { (int)InputCategories.CategoryActions.ConfirmOrCancelDialog }
        };

        public static InputMap PlatformNotification = new InputMap("PlatformNotification")
        {
            RewiredCategoryIds = { (int) InputCategories.CategoryActions.PlatformNotification }
        };

        public static InputMap DialogSelection = new InputMap("DialogSelection")
        {
            RewiredCategoryIds = { (int) InputCategories.CategoryActions.DialogSelection }
        };

        public static InputMap TutorialMessageDialog = new InputMap("TutorialMessageDialog")
        {
            RewiredCategoryIds = { (int) InputCategories.CategoryActions.TutorialMessageDialog }
        };
    }
}
