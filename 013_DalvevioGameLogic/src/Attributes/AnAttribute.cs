/*
 * Computes an attribute's effective value. It starts from a base value that the subclass supplies
 * and applies every modifier whose targets include this attribute's Id. It then passes the result
 * through a cap function, and the cap is not allowed to move the value past the base in the wrong
 * direction. Modifiers come from two places: those attached directly, and those pulled from
 * attached providers each time Value is read. Nothing is cached, so a change to a provider's list
 * shows up on the next read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Attributes
{
    public abstract class AnAttribute : IAttribute
    {
        /// <summary>
        /// List storage, so attaching the same modifier twice makes it count twice, and one Detach
        /// removes only one occurrence.
        /// </summary>
        private readonly ICollection<Modifier> mAttachedModifiers = new List<Modifier>();
        private readonly ICollection<IModifierProvider> mModifierProviders = new List<IModifierProvider>();

        protected AnAttribute()
        {
            // Id stays 0 here until it is assigned through the protected setter.
            CapValueFunction = IdentityFloatFunction.Instance;
        }
        
        protected AnAttribute(ulong id)
        {
            Id = id;
            CapValueFunction = IdentityFloatFunction.Instance;
        }

        public void Attach(Modifier modifier)
        {
            mAttachedModifiers.Add(modifier);
        }

        public void Detach(Modifier modifier)
        {
            mAttachedModifiers.Remove(modifier);
        }

        public void Attach(IModifierProvider modifierProvider)
        {
            mModifierProviders.Add(modifierProvider);
        }

        public void Detach(IModifierProvider modifierProvider)
        {
            mModifierProviders.Remove(modifierProvider);
        }

        public ulong Id { get; protected set; }

        public float Value
        {
            // Recomputed on every read from the current base and the current modifiers.
            get { return Modify(UnmodifiedValue); }
        }

        protected abstract float UnmodifiedValue { get; }

        public IFloatFunction CapValueFunction { get; set; }

        private float Modify(float original)
        {
            // Provider modifiers are enumerated at read time, so they reflect the providers' lists
            // at that moment.
            var allModifiers = mModifierProviders
                .SelectMany(p => p.Modifiers)
                .Concat(mAttachedModifiers);


            Modifier[] modifiers = allModifiers.Where(m => m.DoesApplyTo(this)).ToArray();

            // Additive constants are summed, and the sum is added to the base before any scaling
            // happens.
            float constant = modifiers.Where(m => !m.IsMultiplicativeInsteadOfAdditive).SumAotCompatible(m => m.Constant);
            // Factors are combined by summing their offsets from 1, not by multiplying. For
            // example, 1.5 and 1.2 give 1 + 0.5 + 0.2 = 1.7, not 1.8.
            float factor = 1.0f + modifiers.Where(m => m.IsMultiplicativeInsteadOfAdditive).SumAotCompatible(m => m.Constant - 1.0f);

            // Example: base 10, additive +5 and factors 1.5 and 1.2 give (10 + 5) * 1.7 = 25.5.
            float value = (original + constant) * factor;
            float cappedValue = CapValueFunction.Execute(value);

            //Always make sure capping doesn't move the value past the original value.
            //Protects base values from being cut back by maximum caps.
            //Also protects positive modifications from being capped below the original value
            if (cappedValue < value)
            {
                // A cap that lowers the value never goes below the base. With base 10 and value
                // 25.5, a cap of 20 gives 20, but a cap of 8 gives max(10, 8) = 10.
                return Math.Max(original, cappedValue);    
            }

            if (cappedValue > value)
            {
                // A cap that raises the value can lift it at most back to the base. With base 10
                // and value 4, a raise to 6 gives 6, while a raise to 12 gives min(10, 12) = 10.
                return Math.Min(Math.Max(original, value), cappedValue);
            }

            return value;
        }
    }
}
