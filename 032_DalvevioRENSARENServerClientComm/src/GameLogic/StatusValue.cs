/*
 * A numeric game stat whose visible Value is an internal base plus the summed current offsets of
 * its modifiers. It is bounded by MinValue and MaxValue, which are the initial bounds plus the
 * summed modifier bounds. Every change to the modifiers or the initial bounds recomputes these
 * sums through UpdateModifiers. Value-changing operations then clamp the internal part so Value
 * stays within the bounds, except SetForcedValue. Mutators return a StatusValueModification
 * recording the value before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;

using LogChannelCodeless = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class StatusValue : IIdentifiable, ISaveableStatusValue
    {
        [fsProperty]
        float mInitialMax;
        [fsProperty]
        float mInitialMin;
        [fsProperty]
        float mInternalValue;
        [fsProperty]
        float mModifiersCurrent;
        [fsProperty]
        float mModifiersMax;
        [fsProperty]
        float mModifiersMin;

        /// <summary>
        /// The IIdentifiable view below exposes the same id cast to ulong, which is what
        /// LookupIdentifiable compares against.
        /// </summary>
        public int Id { get; private set; }
        ulong IIdentifiable.Id { get { return (ulong)Id; } }

        public float MaxValue { get; private set; }

        public float MinValue { get; private set; }

        /// <summary>
        /// Example: internal base 8 with modifiers whose current offsets sum to 2 gives Value 10.
        /// </summary>
        public float Value
        {
            get
            {
                return mInternalValue + mModifiersCurrent;
            }
        }

        public bool IsAtMaximum
        {
            get
            {
                return Value >= MaxValue;
            }
        }

        /// <summary>
        /// When true, the computed maximum is raised to at least 1 regardless of modifiers.
        /// </summary>
        [fsProperty]
        bool MaxCapsAtOne { get; set; }

        [fsProperty]
        List<StatusValueModifier> Modifiers { get; set; }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<StatusValueModifier> GetAllModifiers()
        {
            return Modifiers;
        }

        [UsedImplicitly]
        public StatusValue()
        {
            Modifiers = new List<StatusValueModifier>();
        }

        /// <summary>
        /// No practical bounds: min is float.MinValue and max is float.MaxValue.
        /// </summary>
        public StatusValue(int id, float initial)
            : this(id, initial, float.MinValue, float.MaxValue)
        {
        }

        /// <summary>
        /// UpdateModifiers must run before SetUnmodifiedValue, because the clamp reads MinValue and
        /// MaxValue. Example: initial 150 with min 0 and max 100 stores 100.
        /// </summary>
        public StatusValue(int id, float initial, float min, float max, bool maxCapsAtOne = false)
        {
            Modifiers = new List<StatusValueModifier>();
            Id = id;
            mInternalValue = initial;
            mInitialMax = max;
            mInitialMin = min;
            MaxCapsAtOne = maxCapsAtOne;
            UpdateModifiers();
            SetUnmodifiedValue(initial);
        }

        /// <summary>
        /// Deep-copies the modifiers through Copy so the clone and the template never share
        /// modifier objects, then recomputes the sums. The internal value is taken as is and is not
        /// clamped.
        /// </summary>
        private StatusValue(StatusValue template)
        {
            Id = template.Id;
            mInternalValue = template.mInternalValue;
            MaxCapsAtOne = template.MaxCapsAtOne;
            mInitialMax = template.mInitialMax;
            mInitialMin = template.mInitialMin;
            MaxValue = template.MaxValue;
            MinValue = template.MinValue;
            Modifiers = new List<StatusValueModifier>(template.Modifiers.Count);
            foreach (var modifier in template.Modifiers)
            {
                Modifiers.Add(modifier.Copy());
            }

            UpdateModifiers();
        }

        /// <summary>
        /// Only the bounds are recomputed; the current value is not clamped here and may lie
        /// outside the new range until the next clamping change. The same holds for SetMin.
        /// </summary>
        public void SetMax(float newMax)
        {
            mInitialMax = newMax;
            UpdateModifiers();
        }

        public void SetMin(float newMin)
        {
            mInitialMin = newMin;
            UpdateModifiers();
        }

        /// <summary>
        /// Unlike SetUnmodifiedValue, no clamp is applied, so the stored base may leave the bounds.
        /// </summary>
        public StatusValueModification SetForcedValue(float value)
        {
            float originalValue = Value;
            float originalDelta = value - originalValue;
            mInternalValue = value;

            return StatusValueModification.CreateForValueSet(this, originalValue, originalDelta);
        }

        /// <summary>
        /// Sets the base part, which excludes modifiers, then clamps. Example: min 0, max 100,
        /// modifier offsets 20, requested 90: 90 + 20 = 110 is clamped to 100, so the base becomes
        /// 80.
        /// </summary>
        public StatusValueModification SetUnmodifiedValue(float value)
        {
            float originalValue = Value;
            float originalDelta = value - originalValue;
            mInternalValue = value;
            ApplyCapToInternalValue();

            return StatusValueModification.CreateForValueSet(this, originalValue, originalDelta);
        }

        /// <summary>
        /// The visible value (base plus offsets) is what gets clamped; the offsets are then
        /// subtracted again, so only the base absorbs the correction.
        /// </summary>
        void ApplyCapToInternalValue()
        {
            mInternalValue = MathExtensions.Clamp(mInternalValue + mModifiersCurrent, MinValue, MaxValue) - mModifiersCurrent;
        }

        /// <summary>
        /// Takes a target for the visible Value and turns it into a delta for Modify.
        /// </summary>
        public StatusValueModification SetModifiedValue(float value)
        {
            return Modify(value - Value);
        }

        /// <summary>
        /// OriginalDelta records the requested change, while the clamp may shrink the real one.
        /// Example: Value 95, max 100, delta +10 gives Value 100 with OriginalDelta 10 and Delta 5.
        /// </summary>
        internal StatusValueModification Modify(float delta)
        {
            float originalValue = Value;
            float originalDelta = delta;
            mInternalValue += delta;
            ApplyCapToInternalValue();

            return StatusValueModification.CreateForValueSet(this, originalValue, originalDelta);
        }

        /// <summary>
        /// The modifier's ID must equal this value's Id, otherwise the method throws and nothing
        /// changes. The modifier object is stored by reference, and Value is captured before the
        /// bounds are recomputed and the clamp applied.
        /// </summary>
        internal StatusValueModification AddModifier(StatusValueModifier modifier)
        {
            if (modifier.ID != Id)
            {
                throw new InvalidOperationException(string.Format("Not able to add modifier for statusValue 'ID:{0}' to 'ID:{1}'", modifier.ID, Id));
            }

            float originalValue = Value;
            Modifiers.Add(modifier);
            UpdateModifiers();
            ApplyCapToInternalValue();

            return StatusValueModification.CreateForModifierChange(this, originalValue, modifier, StatusValueModificationOperation.Add);
        }

        public bool IsModified()
        {
            return Modifiers.Any();
        }

        /// <summary>
        /// Returns a new list of all modifiers with the tag, which may be empty.
        /// </summary>
        public List<StatusValueModifier> FindModifier(StatusValueModifierType tag)
        {
            return Modifiers.FindAll((p) => p.Tag == tag);
        }

        public bool HasModifier(StatusValueModifierType tag)
        {
            return FindModifier(tag).Any();
        }

        /// <summary>
        /// List.Remove uses StatusValueModifier's default equality (reference equality), so a
        /// copied modifier will not match. If nothing is removed, the bounds are still recomputed
        /// and a Remove modification is still returned.
        /// </summary>
        internal StatusValueModification RemoveModifier(StatusValueModifier modifier)
        {
            float originalValue = Value;
            Modifiers.Remove(modifier);
            UpdateModifiers();
            ApplyCapToInternalValue();

            return StatusValueModification.CreateForModifierChange(this, originalValue, modifier, StatusValueModificationOperation.Remove);
        }

        internal void RemoveWithTag(StatusValueModifierType tag)
        {
            // Iterates backwards so RemoveAt does not shift unvisited entries and skip them.
            // Unlike RemoveModifier, this returns no modification record.
            for (var i = Modifiers.Count - 1; i >= 0; i--)
            {
                if (Modifiers[i].Tag == tag)
                {
                    Modifiers.RemoveAt(i);
                }
            }

            UpdateModifiers();
            ApplyCapToInternalValue();
        }

        /// <summary>
        /// Recomputes the three modifier sums from scratch, then the bounds. MaxValue is pulled up
        /// to at least MinValue. Example: initial max 100 and modifier maxima +20 and -150 give
        /// -30, so with min 0, MaxValue becomes 0.
        /// </summary>
        void UpdateModifiers()
        {
            mModifiersMin = 0f;
            mModifiersMax = 0f;
            mModifiersCurrent = 0f;
            foreach (var modifier in Modifiers)
            {
                mModifiersMax += modifier.ModifierMax;
                mModifiersCurrent += modifier.ModifierCurrent;
                mModifiersMin += modifier.ModifierMin;
            }

            float min = CalculateInternalMin();
            float max = CalculateInternalMax();
            MinValue = min;
            MaxValue = Math.Max(min, max);

            if (MinValue > MaxValue)
            {
                LogChannelCodeless.Default.Error(string.Format("{0}({1}): Min > Max", typeof(StatusValue).Name, GameLogicIDs.GetShortPropertyName(Id)));
            }
        }

        float CalculateInternalMin()
        {
            return mInitialMin + mModifiersMin;
        }

        /// <summary>
        /// Example with MaxCapsAtOne: initial max 3 and modifier maxima of -5 give -2, which is
        /// raised to 1.
        /// </summary>
        float CalculateInternalMax()
        {
            float result = mInitialMax + mModifiersMax;
            if (MaxCapsAtOne)
            {
                result = Math.Max(result, 1.0f);
            }

            return result;
        }

        public override string ToString()
        {
            string modifiersAsString = string.Join("\n\t", Modifiers.Select((m) => m.ToString()).ToArray());
            return string.Format("StatusValue: [{0}] CurrentValue: {1} \n\t {2}", GameLogicIDs.GetShortPropertyName(Id), Value, modifiersAsString);
        }

        public StatusValue Copy()
        {
            return new StatusValue(this);
        }

        /// <summary>
        /// The base value without modifier offsets, for saving. Restoring it alone would not bring
        /// back the modifiers.
        /// </summary>
        float ISaveableStatusValue.InternalValue
        {
            get
            {
                return mInternalValue;
            }
        }
    }
}
