/*
 * InputMap definitions for the world map, resting and rebel screens, each a name plus Rewired
 * category ids.
 */
namespace RENSAREN.UnityCommons.Input.InputMaps
{
    public static class WorldMapInputMaps
    {
        /// <summary>
        /// The main map carries four world-map categories: movement, in-game menu, the general
        /// world-map category and rotation.
        /// </summary>
        public static InputMap WorldMap = new InputMap("WorldMap")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.WorldMapMovement,
                (int) InputCategories.CategoryActions.WorldMapInGameMenu,
                (int) InputCategories.CategoryActions.WorldMap,
                (int) InputCategories.CategoryActions.WorldMapRotation
            }
        };        

        /// <summary>
        /// The resting maps use the resume categories, whose names differ from the map names.
        /// </summary>
        public static InputMap RestingSkillSelection = new InputMap("RestingSkillSelection")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ResumeMenu
            }
        };

        public static InputMap RestingTargetSelection = new InputMap("RestingTargetSelection")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.ResumeTargetSelection
            }
        };

        public static InputMap RebelMenu = new InputMap("RebelMenu")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.RebelMenu
            }
        };

        /// <summary>
        /// Skill execution keeps the general WorldMap category alongside its own.
        /// </summary>
        public static InputMap RebelSkillExecution = new InputMap("RebelSkillExecution")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.RebelSkillExecution,
                (int) InputCategories.CategoryActions.WorldMap
            }
        };
    }
}
