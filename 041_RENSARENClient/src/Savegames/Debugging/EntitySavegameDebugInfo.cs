/*
 * Debug record of an entity's active and deactivated component type names; both lists start empty.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Savegames.Debugging
{
    public class EntitySavegameDebugInfo : SavegameDebugInfo
    {
        public List<string> ActiveComponentTypes = new List<string>();
        public List<string> DeactivatedComponentTypes = new List<string>();
    }
}
