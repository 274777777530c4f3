/*
 * Holds the editor-side building blocks for triggers. An abstract MonoBehaviour base serializes a
 * trigger Id and SuspendedOnStart flag and exposes them through an explicit IIdentifieableTrigger
 * implementation. Plain serializable classes describe a trigger activity: its id, a status
 * threshold comparison, and lists of numeric and string context entries.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    [IgnoreForCoverage]
    public abstract class AIdentifieableTriggerMonoBehaviour : MonoBehaviour, IIdentifieableTrigger
    {
        [UsedImplicitly]
        [SerializeField]
        public string Id;

        [UsedImplicitly]
        [SerializeField]
        public bool SuspendedOnStart;

        /// <summary>
        /// Defaults give Id an empty string rather than null. Unity can replace both values with
        /// serialized data after construction.
        /// </summary>
        protected AIdentifieableTriggerMonoBehaviour()
        {
            Id = string.Empty;
            SuspendedOnStart = false;
        }

        #region Implementation of IIdentifieableTrigger
        /// <summary>
        /// Explicit interface members pass the serialized public fields through, so the interface
        /// view always matches what the inspector stores.
        /// </summary>
        string IIdentifieableTrigger.Id { get { return Id; } }

        bool IIdentifieableTrigger.SuspendedOnStart { get { return SuspendedOnStart; } }
        #endregion
    }

    [Serializable]
    public class EditorTriggerActivity
    {
        [SerializeField] public int ActivityId;
        [SerializeField] public StatusValueThresholdComparison StatusValueThresholdComparison;
        /// <summary>
        /// The lists start empty, so a freshly created activity never holds null context lists.
        /// </summary>
        [SerializeField] public System.Collections.Generic.List<EditorTriggerActivityContextEntry> ContextEntries =
            new System.Collections.Generic.List<EditorTriggerActivityContextEntry>();

        [SerializeField] public System.Collections.Generic.List<EditorTriggerActivityContextStringEntry> StringContextEntries =
            new System.Collections.Generic.List<EditorTriggerActivityContextStringEntry>();
    }

    [Serializable]
    public class EditorTriggerActivityContextEntry
    {
        /// <summary>
        /// Numeric context entry: an Id paired with a float value. The string variant below pairs
        /// an Id with text.
        /// </summary>
        public string Id;
        public float Value;
    }

    [Serializable]
    public class EditorTriggerActivityContextStringEntry
    {
        public string Id;
        public string Value;
    }
}
