/*
 * Builds a BasicActivityParameter from either entity calculation parameters or activity
 * parameters. Both overloads copy the target position, executing entity and source, take the
 * activity context from the source workspace's TriggerActivityContext and set TargetAreaId to
 * zero.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class BasicActivityParameterTransform : IBasicActivityParameterFromEntityParameterTransform, IBasicActivityParameterFromActivityParameterTransform
    {
        public BasicActivityParameter Transform(EntityCalculationParameters entityCalculationParameters)
        {
            // SourceWorkspace is dereferenced without a check, so a null workspace throws a
            // NullReferenceException here.
            return new BasicActivityParameter
            {
                TargetPosition = entityCalculationParameters.TargetPosition,
                ActivityContext = entityCalculationParameters.SourceWorkspace.TriggerActivityContext,
                ExecutingEntity = entityCalculationParameters.ExecutingEntity,
                TargetAreaId = 0,
                Target = entityCalculationParameters.Target,
                Source = entityCalculationParameters.Source
            };
        }

        /// <summary>
        /// Same mapping as the entity overload, except that Target comes from
        /// EntityForTargetSelection rather than from a Target field.
        /// </summary>
        public BasicActivityParameter Transform(ActivityParameters calculationParameters)
        {
            return new BasicActivityParameter()
            {
                TargetPosition = calculationParameters.TargetPosition,
                ActivityContext = calculationParameters.SourceWorkspace.TriggerActivityContext,
                ExecutingEntity = calculationParameters.ExecutingEntity,
                TargetAreaId = 0,
                Target = calculationParameters.EntityForTargetSelection,
                Source = calculationParameters.Source
            };
        }
    }
}
