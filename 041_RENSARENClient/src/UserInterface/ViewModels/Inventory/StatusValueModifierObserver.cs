/*
 * Tracks one numeric stat of an entity for display. The constructor reads the stat's base value
 * from the entity's template. The observer then keeps CurrentValue equal to that base plus the sum
 * of the item modification modifiers in the given collection, recomputing when such a modifier is
 * added or removed. The policy picks which field is read from both the stat and the modifiers, and
 * Dispose releases the binding on the collection.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public class StatusValueModifierObserver : IDisposable
    {
        public IObservableVariable<float> CurrentValue { get; } = new ObservableVariable<float>();
        /// <summary>
        /// Set once in the constructor. It stays 0 when the entity has no template reference, the
        /// template is missing, or the stat id is absent.
        /// </summary>
        public readonly float TemplateValue;

        private readonly BindingRepository mBindings;
        private readonly StatusValueModifierObserverPolicy mPolicy;
        private readonly IObservableCollection<StatusValueModifier> mModifiers;

        public StatusValueModifierObserver(Entity entity, IStaticData staticData, int statusValueId, StatusValueModifierObserverPolicy policy, IObservableCollection<StatusValueModifier> modifiers)
        {
            mPolicy = policy;
            mModifiers = modifiers;

            TemplateReferenceComponent templateReferenceComponent;
            EntityTemplate template;

            if (entity.TryGetComponent(out templateReferenceComponent) && staticData.GameData.EntityDefinitions.TryGetTemplate(templateReferenceComponent.Reference, out template))
            {
                var statusContainer = template.GetComponent<StatusValueContainer>();
                if (statusContainer != null)
                {
                    StatusValue statusValue;
                    if(statusContainer.TryGet(statusValueId, out statusValue))
                    {
                        TemplateValue = GetValueFromStatusValue(statusValue);
                    }
                    // CurrentValue is seeded only when the template has a StatusValueContainer. It
                    // is set even if the id was not found, in which case it becomes 0.
                    CurrentValue.Value = TemplateValue;
                }
            }

            mBindings = new BindingRepository();
            Bind();
        }

        public void Dispose()
        {
            mBindings.Dispose();
        }

        private void Bind()
        {
            mBindings.Clear();

            // Hooks OnModifierAdded and OnModifierRemoved to the modifier collection before
            // Initialize is called.
            mBindings.BindHierarchical(mModifiers, OnModifierAdded, OnModifierRemoved);
            mBindings.Initialize();
        }

        private void OnModifierAdded(StatusValueModifier statusValue, BindingRepository bindings)
        {
            // Null entries and modifiers with other tags leave CurrentValue unchanged.
            if(statusValue != null && statusValue.Tag == StatusValueModifierType.ItemModification)
            {
                CurrentValue.Value = CalcCurrentValue();
            }
        }

        private void OnModifierRemoved(StatusValueModifier statusValue)
        {
            if (statusValue != null && statusValue.Tag == StatusValueModifierType.ItemModification)
            {
                CurrentValue.Value = CalcCurrentValue();
            }
        }

        /// <summary>
        /// Recomputes from scratch rather than adjusting by the changed modifier. With a template
        /// value of 30 under MaxValue and item modifiers whose ModifierMax values are 5 and 10, the
        /// result is 45.
        /// </summary>
        private float CalcCurrentValue()
        {
            float currentValue = TemplateValue;

            foreach(var modifier in mModifiers.Where(p => p.Tag == StatusValueModifierType.ItemModification))
            {
                currentValue += GetValueFromModifier(modifier);
            }

            return currentValue;
        }

        /// <summary>
        /// MaxValue and MinValue pick the matching modifier bound, and any other policy uses
        /// ModifierCurrent. This mirrors GetValueFromStatusValue, so the base and the modifiers
        /// always use the same kind of value.
        /// </summary>
        private float GetValueFromModifier(StatusValueModifier value)
        {
            switch (mPolicy)
            {
                case StatusValueModifierObserverPolicy.MaxValue:
                    return value.ModifierMax;

                case StatusValueModifierObserverPolicy.MinValue:
                    return value.ModifierMin;

                default:
                    return value.ModifierCurrent;
            }
        }

        private float GetValueFromStatusValue(StatusValue value)
        {
            switch (mPolicy)
            {
                case StatusValueModifierObserverPolicy.MaxValue:
                    return value.MaxValue;

                case StatusValueModifierObserverPolicy.MinValue:
                    return value.MinValue;

                default:
                    return value.Value;
            }
        }
    }
}
