/*
 * A component that holds an enumerable of trigger script items.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay {
    public interface ITriggerScriptComponent {
        IEnumerable<TriggerScriptItem> Items { get; }

    }
}
