/*
 * Base for calculations applied to entity calculation parameters. By default it reports no
 * tooltip-relevant parts and names itself by its runtime type.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;

    using Dalvevio.GameLogic.Calculations;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    using FullSerializer;

    public abstract class AnEntityCalculation : IEntityCalculation
    {
        [UsedImplicitly]
        protected AnEntityCalculation()
        {
        }

        public abstract void ApplyTo(EntityCalculationParameters entityCalculationParameters);

        /// <summary>
        /// Left out of FullSerializer output; the default iterator yields an empty sequence.
        /// </summary>
        [fsIgnore]
        public virtual IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            get
            {
                yield break;
            }
        }

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
