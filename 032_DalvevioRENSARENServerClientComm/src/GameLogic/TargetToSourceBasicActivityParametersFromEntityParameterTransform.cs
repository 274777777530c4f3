/*
 * Turns entity calculation parameters into activity parameters in which the calculation's target
 * becomes the source. The result has no target entity, area 0 and the null trigger context.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class TargetToSourceBasicActivityParametersFromEntityParameterTransform :
        IBasicActivityParameterFromEntityParameterTransform
    {
        public BasicActivityParameter Transform(
            EntityCalculationParameters entityCalculationParameters)
        {
            // Activity and ActivityId are not set, so they keep their defaults of null and -1.
            return new BasicActivityParameter
            {
                TargetPosition = entityCalculationParameters.TargetPosition,
                ActivityContext = NullTriggerActivityContext.Instance,
                ExecutingEntity = entityCalculationParameters.ExecutingEntity,
                TargetAreaId = 0,
                Target = null,
                Source = entityCalculationParameters.Target
            };
        }
    }
}
