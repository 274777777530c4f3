/*
 * Deals randomized damage in two stages. GenericDamageCalculation creates a result that, when
 * applied, reads minimum and maximum damage from two of the target's status values and queues a
 * GenericMinMaxDamageCalculationResult with them. GenericFixedDamageCalculation creates that
 * min/max result directly, with both bounds equal. The min/max result rolls an integer between the
 * bounds, shows it as floating text and then applies it.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GenericDamageCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// These are ids of status values on the target that hold the damage bounds, not the damage
        /// amounts themselves.
        /// </summary>
        public int StatusValueMinDamage { get; set; }
        public int StatusValueMaxDamage { get; set; }

        [UsedImplicitly]
        public GenericDamageCalculation()
        {
        }
        
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new GenericDamageCalculationResult(entity, calculationParameters.RandomNumberGenerator, this.StatusValueMinDamage, this.StatusValueMaxDamage);
        }
    }
    
    public class GenericDamageCalculationResult : ADamageCalculationResult

    {

        private readonly int mStatusValueMinDamage;
        private readonly int mStatusValueMaxDamage;

        public GenericDamageCalculationResult(Entity target, IRandomNumberGenerator rng, int statusValueMinDamage, int statusValueMaxDamage) : 
            base(target, target, null, rng, 0)
        {
            this.mStatusValueMinDamage = statusValueMinDamage;
            this.mStatusValueMaxDamage = statusValueMaxDamage;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult();
            var minDamage = 0f;
            var maxDamage = 0f;

            // If the target is null, has no status value container, or lacks either status value,
            // the returned result is empty and no damage is queued.
            if (Target != null && Target.TryGetComponent<StatusValueContainer>(out var statusValues) &&
                statusValues.TryGet(this.mStatusValueMinDamage, out var minDamageStatusValue) &&
                statusValues.TryGet(this.mStatusValueMaxDamage, out var maxDamageStatusValue))
            {

                minDamage += minDamageStatusValue.Value;
                maxDamage += maxDamageStatusValue.Value;
                
                // The roll is deferred to the queued result, which uses the inherited mRng.
                result.AddQueued(new GenericMinMaxDamageCalculationResult(Target, mRng, minDamage, maxDamage));
            }    

            return result;
        }
    }
    
    public class GenericFixedDamageCalculation : ASharedEntityCalculation
    {
        public int FixedDamage { get; set; }

        [UsedImplicitly]
        public GenericFixedDamageCalculation()
        {
        }
        
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new GenericMinMaxDamageCalculationResult(entity, calculationParameters.RandomNumberGenerator , FixedDamage, FixedDamage);
        }
    }
    
    public class GenericMinMaxDamageCalculationResult : ADamageCalculationResult
    {
        private readonly float mMinDamage;
        private readonly float mMaxDamage;

        public GenericMinMaxDamageCalculationResult(Entity target, IRandomNumberGenerator rng, float minDamage, float maxDamage) :
            base(target, target, null, rng, 0)
        {
            this.mMinDamage = minDamage;
            this.mMaxDamage = maxDamage;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult();
            var damage = RollDamage(mMinDamage, mMaxDamage);

            AddFloatingTextDamage(damage);
            ApplyDamage(damage, null, gameworldInstance.MetaSystemsContext.EventSystem, ref result);

            return result;
        }

        private int RollDamage(float minDamage, float maxDamage)
        {
            var damageDelta = maxDamage - minDamage;
            // Floor of random × (delta + 1) gives an integer offset from 0 to delta, and Min caps
            // it at delta if the random value reaches 1. Example: min 3 and max 7 give delta 4; a
            // random 0.6 gives floor(3.0) = 3, so the damage is 6. Fixed damage gives delta 0 and
            // always returns the fixed value. If max is below min, Min always picks delta, so the
            // roll equals max.
            var damage = Convert.ToSingle(Math.Min(Math.Floor(mRng.GetRandomDouble() * (damageDelta + 1)), damageDelta));

            // Math.Round defaults to round-half-to-even, so a fractional sum such as 2.5 rounds to
            // 2.
            return (int) Math.Round(minDamage + damage);


        }
    }
}
