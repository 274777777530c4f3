/*
 * Holds a faction's icon, name, description and internal name as plain strings behind
 * IFactionData.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class FactionData : IFactionData
    {
        /// <summary>
        /// Setters are public and unchecked, so any caller can overwrite these, and unset ones stay
        /// null.
        /// </summary>
        private string icon;
        private string name;
        private string description;
        private string internalName;

        public string Icon { get { return icon; } set { icon = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string InternalName { get { return internalName; } set { internalName = value; } }
    }
}
