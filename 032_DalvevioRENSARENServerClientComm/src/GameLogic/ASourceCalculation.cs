/*
 * Abstract base for source calculations. Subclasses must implement ApplyTo. By default no context
 * entries are required, no tooltip calculations are exposed and the source entity is not used as
 * the skill centre.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class ASourceCalculation : ISourceCalculation
    {
        #region ICalculation<ActivityParameters> implementation

        public abstract void ApplyTo(ActivityParameters activityParameters);

        #endregion
        #region IRequiredContextEntries implementation

        [fsIgnore]
        public virtual IEnumerable<string> RequiredContextEntries { get { return new String[0]; } }

        #endregion
        #region ITooltipInformationSource implementation

        [fsIgnore]
        public virtual IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            get
            {
                // An iterator with only yield break, so callers get an empty sequence rather than
                // null.
                yield break;
            }
        }

        #endregion

        [UsedImplicitly]
        public ASourceCalculation()
        {

        }

        public virtual bool UseSourceEntityAsSkillCenter()
        {
            return false;
        }

        #region Object overrides
        /// <summary>
        /// Returns the runtime subclass name, not this base class name.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
        #endregion
    }
}
