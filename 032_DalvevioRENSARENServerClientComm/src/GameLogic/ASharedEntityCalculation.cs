/*
 * Runs one calculation either once for the activity source or once per target entity, using the
 * same two overridable generators in both cases. Subclasses override GenerateCalculationResult,
 * GenerateMultipleCalculationResults, or both. In source mode results go to the builder through
 * AddSourceResult. In entity mode they go through AddEntityResult for the current target. A null
 * from either generator adds nothing.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class ASharedEntityCalculation : AnEntityCalculation, ISourceCalculation
    {
        #region ICalculation implementation
        [UsedImplicitly]
        protected ASharedEntityCalculation()
        {
        }
        /// <summary>
        /// Source mode feeds activityContext.Source to the generators. The single result is always
        /// added before the set, so builder order is single result first, then the set in
        /// enumeration order.
        /// </summary>
        public virtual void ApplyTo(ActivityParameters activityContext)
        {
            var result = GenerateCalculationResult(activityContext, activityContext.Source);
            if (result != null)
            {
                activityContext.ResultBuilder.AddSourceResult(result);
            }

            var resultSet = GenerateMultipleCalculationResults(activityContext, activityContext.Source);
            if (resultSet != null)
            {
                foreach (var calculationResult in resultSet)
                {
                    activityContext.ResultBuilder.AddSourceResult(calculationResult);
                }
            }
        }
        #endregion
        #region IRequiredContextEntries implementation
        [fsIgnore]
        public virtual IEnumerable<string> RequiredContextEntries { get { return new string[0]; } }
        public virtual bool UseSourceEntityAsSkillCenter()
        {
            return false;
        }
        #endregion
        #region AnEntityCalculation implementation
        /// <summary>
        /// Entity mode passes the parameters' Target as the entity and files every result under
        /// that same Target. The builder can then group the results per entity.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            var result = GenerateCalculationResult(entityCalculationParameters, entityCalculationParameters.Target);
            if (result != null)
            {
                entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, result);
            }

            var resultSet = GenerateMultipleCalculationResults(entityCalculationParameters, entityCalculationParameters.Target);
            if (resultSet != null)
            {
                foreach (var calculationResult in resultSet)
                {
                    entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, calculationResult);
                }
            }
        }
        #endregion

        /// <summary>
        /// The default returns null, which ApplyTo treats as "no single result". The same override
        /// serves both modes, so it must cope with either the source entity or a target entity.
        /// </summary>
        protected virtual ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return null;
        }

        /// <summary>
        /// The default returns null, which ApplyTo skips. A non-null sequence is enumerated once
        /// and each element is added in order.
        /// </summary>
        protected virtual IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            return null;
        }
    }
}
