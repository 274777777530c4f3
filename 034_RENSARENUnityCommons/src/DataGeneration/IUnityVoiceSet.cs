/*
 * A voice set with an internal name, a display name and a list of UnityVoicesetEntry items.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.DataGeneration {
    public interface IUnityVoiceSet {
        string Name { get; }
        string DisplayName { get; }
        List<UnityVoicesetEntry> Entries { get; }
    }
}
