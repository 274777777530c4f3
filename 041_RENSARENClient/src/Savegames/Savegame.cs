/*
 * Pairs a savegame's brief with the root of its saved value tree. It also defines the string keys
 * for top-level sections and the reserved underscore-wrapped keys for internal entries such as
 * reference ids, types, component ids and debug info.
 */
using RENSAREN.Client.Savegames.Saving;

namespace RENSAREN.Client.Savegames
{
    public class Savegame : ISavegame
    {
        /// <summary>
        /// These are const, so their values are compiled into every caller. Changing one requires
        /// rebuilding those callers and alters the names they use.
        /// </summary>
        public const string MAP_PROPERTY = "Map";
        public const string ENTITYSYSTEM_PROPERTY = "EntitySystem";
        public const string DIALOGUESYSTEM_PROPERTY = "DialogueSystem";
        public const string TRIGGERSYSTEM_PROPERTY = "TriggerSystem";
        public const string TILETRIGGERCONTROLLER_PROPERTY = "TileTriggerController";
        public const string SIMULATION_PROPERTY = "Simulation";
        public const string VISUALENTIIES_PROPERTY = "VisualEntities";
        public const string GAMESTATECONTROLLER_PROPERTY = "GameStateController";
        public const string EXPECTEDCOMMANDSEQUENCECONTROLLER_PROPERTY = "ExpectedCommandSequenceController";
        public const string VERSION_PROPERTY = "_Version_";



        public const string INTERNAL_REFERENCE_ID_FIELD = "__id__";
        public const string INTERNAL_TYPE_FIELD = "__type__";
        public const string INTERNAL_COMPONENT_DEACTIVATED = "__deactivated__";
        public const string INTERNAL_COMPONENT_ID_FIELD = "__componentid__";
        public const string COMPONENT_WITHOUT_TEMPLATE_FIELD = "__withouttemplate__";
        public const string DEBUG_INFO = "__debuginfo__";

        public SavegameBrief Brief { get; set; }
        public ISavedValue Root { get; set; }
    }
}
