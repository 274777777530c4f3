/*
 * Base for components that mirror status values from a StatusValueContainer into observable UI
 * variables. Subclasses register status IDs with AddObservable during construction. Each
 * registration wraps the supplied observable variables and an optional modifier collection in an
 * AObservable, stored in a dictionary keyed by ID. ApplyStatusValueChange looks up the changed ID
 * and pushes the new value, the container's current maximum and any added or removed modifier into
 * those observables. Changes for IDs that were never registered are ignored.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    public abstract class AVisualStateComponent : IVisualStateComponent
    {
        /// <summary>
        /// May be null; both AddObservable overloads check it and register nothing when it is.
        /// ApplyStatusValueChange reads it only for registered IDs, which exist only if it was
        /// non-null.
        /// </summary>
        [IgnoreInSavegame] protected readonly StatusValueContainer mStatusValueContainer;

        /// <summary>
        /// Holds one entry per registered status ID; Dictionary.Add throws if one component
        /// registers the same ID twice.
        /// </summary>
        [IgnoreInSavegame] private readonly Dictionary<int, AObservable> mObservables = new Dictionary<int, AObservable>();

        protected AVisualStateComponent(StatusValueContainer statusValueContainer)
        {
            mStatusValueContainer = statusValueContainer;
        }

        public virtual void ApplyStatusValueChange(StatusValueModification statusValueChange)
        {
            AObservable value;
            // For a registered ID the maximum comes from the container, not from the change: a
            // change with Value 40 for an ID whose container max is 100 sets current to 40 and max
            // to 100.
            if (mObservables.TryGetValue(statusValueChange.ID, out value))
            {
                value.Update(statusValueChange.Value, mStatusValueContainer[statusValueChange.ID].MaxValue);
                value.UpdateModifier(statusValueChange);
            }
        }

        public virtual void UpdateStatusEffects(List<StatusEffectComponent> statusEffects)
        {
            // The base implementation only logs that it is not implemented; a subclass must
            // override this method to react to status effects.
            Logger.Default.Info(string.Format("{0}.{1} not implemented.", nameof(AVisualStateComponent), nameof(UpdateStatusEffects)));
        }

        /// <summary>
        /// Returns false when the container is missing, or when a required ID is absent from it. An
        /// optional ID that is absent still returns true without registering anything; optional
        /// only suppresses the error log.
        /// </summary>
        protected bool AddObservable(int id, IObservableVariable<float> currentValue = null, IObservableVariable<float> maxValue = null, IObservableCollection<StatusValueModifier> modifier = null, bool optional = false)
        {
            if (mStatusValueContainer == null)
            {
                if (!optional)
                {
                    Logger.Default.Error(string.Format("{0}.{1}({2}): No {3}", nameof(AVisualStateComponent), nameof(AddObservable), GameLogicIDs.GetShortPropertyName(id), typeof(StatusValueContainer).Name));
                }

                return false;
            }

            StatusValue statusValue;
            if (mStatusValueContainer.TryGet(id, out statusValue))
            {
                // The observable is seeded from the current value and max right away, so bound UI
                // shows correct numbers before any change arrives; the existing modifiers are
                // copied in once.
                var observable = new FloatObservable(statusValue.Value, currentValue, maxValue, modifier);
                mObservables.Add(id, observable);
                observable.Update(statusValue.Value, statusValue.MaxValue);
                observable.InitModifiers(statusValue.GetAllModifiers());
            }
            else if (!optional)
            {
                Logger.Default.Error(string.Format("{0}.{1}(): StatusValue '{2}' not present in statusValueContainer", GetType().Name, nameof(AddObservable), GameLogicIDs.GetShortPropertyName(id)));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same rules as the float overload, but returns nothing and converts the
        /// values to int on every update.
        /// </summary>
        protected void AddObservable(int id, IObservableVariable<int> currentValue, IObservableVariable<int> maxValue = null, IObservableCollection<StatusValueModifier> modifier = null, bool optional = false)
        {
            if (mStatusValueContainer == null)
            {
                if (!optional)
                {
                    Logger.Default.Error(string.Format("{0}.{1}({2}): No {3}", nameof(AVisualStateComponent), nameof(AddObservable), GameLogicIDs.GetShortPropertyName(id), typeof(StatusValueContainer).Name));
                }

                return;
            }

            StatusValue statusValue;
            if (mStatusValueContainer.TryGet(id, out statusValue))
            {
                var observable = new IntObservable(statusValue.Value, currentValue, maxValue, modifier);
                mObservables.Add(id, observable);
                observable.Update(statusValue.Value, statusValue.MaxValue);
                observable.InitModifiers(statusValue.GetAllModifiers());
            }
            else if (!optional)
            {
                Logger.Default.Error(string.Format("{0}.{1}(): StatusValue '{2}' not present in statusValueContainer", GetType().Name, nameof(AddObservable), GameLogicIDs.GetShortPropertyName(id)));
            }
        }

        /// <summary>
        /// Holds the target observables for one status ID. Update stores the value and leaves the
        /// writing to the subclass; the modifier collection changes only on Add or Remove
        /// operations.
        /// </summary>
        private abstract class AObservable
        {
            private readonly IObservableCollection<StatusValueModifier> mModifier;
            private float mValue;

            protected abstract void UpdateObservables(float value, float max);

            protected AObservable(float initialValue, IObservableCollection<StatusValueModifier> modifier)
            {
                mModifier = modifier;
            }

            public void Update(float value, float max)
            {
                mValue = value;
                UpdateObservables(mValue, max);
            }

            public void UpdateModifier(StatusValueModification statusValueChange)
            {
                // Nothing happens unless a modifier collection was registered and the change
                // carries a modifier; other operation kinds are ignored.
                if (mModifier != null && statusValueChange != null && statusValueChange.Modifier != null)
                {
                    if (statusValueChange.Operation == StatusValueModificationOperation.Add)
                    {
                        mModifier.Add(statusValueChange.Modifier);
                    }
                    else if (statusValueChange.Operation == StatusValueModificationOperation.Remove)
                    {
                        mModifier.Remove(statusValueChange.Modifier);
                    }
                }
            }

            public void InitModifiers(IEnumerable<StatusValueModifier> modifiers)
            {
                if (mModifier != null)
                {
                    mModifier.AddMany(modifiers);
                }
            }
        }

        private class FloatObservable : AObservable
        {
            public readonly IObservableVariable<float> Current;
            public readonly IObservableVariable<float> Max;

            public FloatObservable(float initialValue, IObservableVariable<float> current, IObservableVariable<float> max, IObservableCollection<StatusValueModifier> modifier) : base(initialValue, modifier)
            {
                Current = current;
                Max = max;
            }

            protected override void UpdateObservables(float value, float max)
            {
                // Either target may be null, so a registration can bind only the current value,
                // only the max, or only modifiers.
                if (Current != null)
                {
                    Current.Value = value;
                }

                if (Max != null)
                {
                    Max.Value = max;
                }
            }
        }

        private class IntObservable : AObservable
        {
            public readonly IObservableVariable<int> Current;
            public readonly IObservableVariable<int> Max;

            public IntObservable(float initialValue, IObservableVariable<int> current, IObservableVariable<int> max, IObservableCollection<StatusValueModifier> modifier) : base(initialValue, modifier)
            {
                Current = current;
                Max = max;
            }

            protected override void UpdateObservables(float value, float max)
            {
                if (Current != null)
                {
                    // The cast truncates toward zero, e.g. 7.9 becomes 7 and -2.5 becomes -2.
                    Current.Value = (int)value;
                }

                if (Max != null)
                {
                    Max.Value = (int)max;
                }
            }
        }
    }
}
