/*
 * Walks the effect and calculation trees of a skill, either to feed a SkillDataBuilder or to pull
 * out single numbers such as damage and critical damage. Combined effects are treated as sequences
 * of child effects and descended to any depth. Combined calculations have two branches, First and
 * Second, searched in that order. Builder calls use `as` casts, so every builder method receives a
 * value of its own type or null. Searches return the first match found depth-first, or null, which
 * the public helpers turn into 0.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Effects;
using RENSAREN.ServerClientCommons.GameLogic.Calculations;
using RENSAREN.ServerClientCommons.GameLogic.Conditions;
using RENSAREN.ServerClientCommons.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

#endregion

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// Extractor for Effect data.
    /// </summary>
    public static class EffectExtensions
    {
        /// <summary>
        /// Children of a combined effect are visited first, recursively; after that the effect
        /// itself is offered to each builder method, receiving null for every type it does not
        /// match.
        /// </summary>
        public static void ExtractData(this IEffect<ActivityParameters> effect, SkillDataBuilder skillDataBuilder)
        {
            ExtractCombinedEffectData(skillDataBuilder, effect as CombinedEffect<ActivityParameters>);

            skillDataBuilder.WithTargetDamageEffect(effect as TargetDamageEffect);
            skillDataBuilder.WithAreaEffect(effect as AreaEffect);
            skillDataBuilder.WithTeleportToTileEffect(effect as TeleportToTileEffect);
        }

        /// <summary>
        /// Traverses all nested combined effects and extracts their data
        /// </summary>
        private static void ExtractCombinedEffectData(SkillDataBuilder skillDataBuilder, IEnumerable<IEffect<ActivityParameters>> combinedEffect)
        {
            // The `as` cast in the caller yields null for any non-combined effect, which ends the
            // recursion at leaves.
            if (combinedEffect == null)
                return;

            // Children are visited in sequence order, and each goes through ExtractData, so nested
            // combinations at any depth reach the builder.
            foreach (var e in combinedEffect)
                e.ExtractData(skillDataBuilder);
        }

        /// <summary>
        /// Traverses all nested combined effects to find the specified effect
        /// </summary>
        /// <typeparam name="T">The Type designating the to be searched effect.</typeparam>
        private static T ExtractEffect<T>(this IEffect<ActivityParameters> effect)
                where T : class, IEffect<ActivityParameters>
        {
            // The combined check comes first, so a combined effect is only searched through its
            // children and never returned itself.
            var combinedEffect = effect as CombinedEffect<ActivityParameters>;
            if (combinedEffect != null)
            {
                foreach (var combinedEffectEffect in combinedEffect)
                {
                    var result = ExtractEffect<T>(combinedEffectEffect);
                    // The first match in depth-first order wins and later siblings are skipped;
                    // for example, Combined[A, Combined[TargetDamage 5], TargetDamage 9] yields
                    // the effect with 5.
                    if (result != default(T))
                        return result;
                }
            }
            else if (effect is T)
            {
                return (T)effect;
            }

            // Reached for a non-matching leaf or for a combined effect with no match, including an
            // empty one.
            return default(T);
        }

        /// <summary>
        /// Returns 0 when no TargetDamageEffect exists anywhere in the tree; otherwise returns the
        /// damage of the first one found.
        /// </summary>
        public static int ExtractDamage(this IEffect<ActivityParameters> effect)
        {
            var damageEffect = effect.ExtractEffect<TargetDamageEffect>();
            return damageEffect != null ? damageEffect.Damage : 0;
        }
    }

    /// <summary>
    /// Extractor for Calculations data.
    /// </summary>
    public static class CalculationExtensions
    {
        /// <summary>
        /// Only the calculation passed in is inspected, with no descent into CombinedCalculation
        /// branches. Each builder call receives this calculation or null, depending on its type.
        /// </summary>
        public static void ExtractData(this ICalculation<ActivityParameters> calculation, SkillDataBuilder builder)
        {
            builder.WithAttackPatternPreCalculation(calculation as MeleeAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as OrthogonalAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as DiamondAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as LaneAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as WholeMapAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as WholeArenaAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as BaselineAttackPatternPreCalculation);
            builder.WithAttackPatternPreCalculation(calculation as ShipTileAttackPatternPreCalculation);

            builder.WithCriticalDamageFormula(calculation as CriticalDamageFormula);
        }

        /// <summary>
        /// Searches the First branch completely before the Second branch, so a match on the left
        /// side hides any match on the right.
        /// </summary>
        private static T ExtractCalculation<T>(this ICalculation<ActivityParameters> calculation) where T : class, ICalculation<ActivityParameters>
        {
            var combinedCalculation = calculation as CombinedCalculation;

            if (combinedCalculation != null)
            {
                var result = ExtractCalculation<T>(combinedCalculation.First);
                if (result != default(T))
                    return result;

                result = ExtractCalculation<T>(combinedCalculation.Second);
                if (result != default(T))
                    return result;
            }
            else if (calculation is T)
            {
                return (T) calculation;
            }
            // Null when neither branch holds a T, or when a leaf is of another type.
            return default(T);
        }

        /// <summary>
        /// Returns 0 when the tree holds no CriticalDamageFormula.
        /// </summary>
        public static float ExtractCriticalDamage(this ICalculation<ActivityParameters> calculation)
        {
            var damageEffect = calculation.ExtractCalculation<CriticalDamageFormula>();
            return damageEffect != null ? damageEffect.CriticalDamage : 0;
        }

        /// <summary>
        /// Critical damage weighted by its chance; for example, CriticalDamage 2 with Chance 0.25
        /// gives 0.5, and the result is 0 when no formula is found.
        /// </summary>
        public static float ExtractAverageCriticalDamage(this ICalculation<ActivityParameters> calculation)
        {
            var damageEffect = calculation.ExtractCalculation<CriticalDamageFormula>();
            return damageEffect != null ? damageEffect.CriticalDamage * damageEffect.Chance : 0;
        }
    }
}
