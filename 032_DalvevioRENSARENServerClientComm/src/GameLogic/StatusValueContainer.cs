/*
 * Component holding an entity's status values keyed by their Id. It offers lookups, value setters,
 * modifier attach and detach, and trigger evaluation. Unknown ids are handled differently per
 * method: the setters, ApplyDelta and Detach throw InvalidOperationException; Attach logs and
 * returns null; Evaluate logs and returns false; GetByIdOrReturnDefault returns the default; the
 * indexer and GetById throw from the dictionary. Instantiate builds a new container from each
 * value's Copy.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class StatusValueContainer : IEnumerable<StatusValue>, IInstantiableComponent
    {
        /// <summary>
        /// Each key must equal the stored value's Id. Add and the copy constructor both keep this
        /// rule.
        /// </summary>
        [IncludeInSavegame]
        private readonly Dictionary<int, StatusValue> mStatusValues;

        public StatusValue this[int id]
        {
            // Reads the dictionary directly, so an unknown id throws KeyNotFoundException.
            get { return mStatusValues[id]; }
        }

        public StatusValueContainer()
        {
            mStatusValues = new Dictionary<int, StatusValue>(new AotCompatibleComparer<int>());
        }

        private StatusValueContainer(StatusValueContainer template)
        {
            // Capacity is preset to the template's count. Each copy is keyed by the copy's own Id.
            mStatusValues = new Dictionary<int, StatusValue>(template.mStatusValues.Count, new AotCompatibleComparer<int>());
            foreach (var statusValue in template.mStatusValues.Values)
            {
                var newStatusValue = statusValue.Copy();
                mStatusValues[newStatusValue.Id] = newStatusValue;
            }
        }

        #region IEnumerable implementation

        public IEnumerator<StatusValue> GetEnumerator()
        {
            // Dictionary value order, so callers must not rely on any particular order.
            return mStatusValues.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
        #region IInstantiable implementation

        public object Instantiate()
        {
            return new StatusValueContainer(this);
        }

        #endregion

        public void Add(StatusValue newStatusValue)
        {
            // A duplicate Id is logged and dropped, and the first value stays in place.
            if (mStatusValues.ContainsKey(newStatusValue.Id))
            {
                Logger.Default.Error("Not able to statusvalue with id {0} more than one time", GameLogicIDs.GetPropertyName(newStatusValue.Id));
                return;
            }

            mStatusValues.Add(newStatusValue.Id, newStatusValue);
        }

        internal StatusValueModification ApplyDelta(int id, float delta)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(id, out statusValue))
            {
                // Returns whatever StatusValue.Modify reports for the delta.
                return statusValue.Modify(delta);
            }

            throw new System.InvalidOperationException(string.Format("Unable to modify status value '{0}'", GameLogicIDs.GetPropertyName(id)));
        }

        public StatusValueModification SetModifiedValue(int id, float value)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(id, out statusValue))
            {
                return statusValue.SetModifiedValue(value);
            }

            throw new System.InvalidOperationException(string.Format("Unable to set modified status value '{0}'", GameLogicIDs.GetPropertyName(id)));
        }

        public StatusValueModification SetUnmodifiedValue(int id, float value)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(id, out statusValue))
            {
                return statusValue.SetUnmodifiedValue(value);
            }

            throw new System.InvalidOperationException(string.Format("Unable to set modified status value '{0}'", GameLogicIDs.GetPropertyName(id)));
        }

        public StatusValueModification SetMinValue(int id, float value)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(id, out statusValue))
            {
                // The minimum is set first, and then the current Value is compared with it.
                statusValue.SetMin(value);
                if (value > statusValue.Value)
                {
                    // Raises the value only when the new minimum is above it. With Value 5 and a
                    // new minimum of 10, SetUnmodifiedValue(10) runs and its modification is
                    // returned. Otherwise the result is null.
                    return statusValue.SetUnmodifiedValue(value);
                }
                return null;
            }

            throw new System.InvalidOperationException(string.Format("Unable to set min status value '{0}'", GameLogicIDs.GetPropertyName(id)));
        }

        internal IEnumerable<StatusValueModification> Attach(IEnumerable<StatusValueModifier> modifiers)
        {
            // ToList runs every attach right away. Without it, modifiers would attach only on
            // enumeration, and again on each enumeration. Unknown ids leave null entries in the
            // list.
            return modifiers.Select(Attach).ToList();
        }

        internal IEnumerable<StatusValueModification> Detach(IEnumerable<StatusValueModifier> modifiers)
        {
            // Runs eagerly in order. An unknown id throws partway, leaving the earlier modifiers
            // already detached.
            return modifiers.Select(Detach).ToList();
        }

        public void RemoveWithTag(StatusValueModifierType tag)
        {
            // Applies to every status value in the container.
            foreach (var statusValue in mStatusValues.Values)
            {
                statusValue.RemoveWithTag(tag);
            }
        }

        public IEnumerable<StatusValue> FindWithModifiers(StatusValueModifierType tag)
        {
            // Lazy filter, evaluated against the modifiers present when the caller enumerates.
            return mStatusValues.Values.Where(p => p.HasModifier(tag));
        }

        internal StatusValueModification Attach(StatusValueModifier modifier)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(modifier.ID, out statusValue))
            {
                return statusValue.AddModifier(modifier);
            }

            // A modifier for a missing status value is logged and skipped rather than thrown,
            // unlike Detach.
            Logger.Default.Error("Not able able to attach something to {0}, because it does not exist!", GameLogicIDs.GetShortPropertyName(modifier.ID));

            return null;
        }

        internal StatusValueModification Detach(StatusValueModifier modifier)
        {
            StatusValue statusValue;
            if (mStatusValues.TryGetValue(modifier.ID, out statusValue))
            {
                return statusValue.RemoveModifier(modifier);
            }

            throw new System.InvalidOperationException(string.Format("Tried to detach status value {0} which isn't attached", modifier.ID));
        }

        public bool Evaluate(StatusValueTriggerCondition statusValueCondition)
        {
            var id = statusValueCondition.StatusValue;

            StatusValue statusValue;
            if (mStatusValues.TryGetValue(id, out statusValue))
            {
                // The value is truncated to int before comparison, so 7.9 is compared as 7.
                return statusValueCondition.CompareWith((int)statusValue.Value);
            }

            // An unknown id is logged and evaluates to false.
            Logger.Default.Error("Statusvalue with id {0} not found, returning true", statusValueCondition.StatusValue);
            return false;
        }

        public bool DoesContain(int id)
        {
            return mStatusValues.ContainsKey(id);
        }

        public StatusValue GetById(int id)
        {
            // Same behaviour as the indexer, including the throw on an unknown id.
            return this[id];
        }

        public float GetByIdOrReturnDefault(int id, float defaultValue = 0)
        {
            StatusValue statusValue;
            if (!mStatusValues.TryGetValue(id, out statusValue))
            {
                return defaultValue;
            }
            // Returns the current Value of the status value, not a modification.
            return statusValue.Value;
        }

        public bool TryGet(int id, out StatusValue value)
        {
            // The non-throwing lookup. On a miss, value is null and the method returns false.
            return mStatusValues.TryGetValue(id, out value);
        }
    }
}
