/*
 * Describes enabling, disabling or toggling one game object, picked by its guid string.
 */
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld {
    public class IdentifiableGameObjectChange {
        public enum ChangeType {
			Enable,
			Disable,
			Toggle
        }

        public string Guid { get; private set; }

        public ChangeType Change { get; private set; }

        public IdentifiableGameObjectChange(string guid, ChangeType change) {
            this.Change = change;
            this.Guid = guid;
            // A null or empty guid is only logged as an error; the object is still built with it.
            if (string.IsNullOrEmpty(guid)) {
                Logger.Default.Error("empty guid");
            }
        }
    }
}
