/*
 * Fills a timeline calculation context in one of two ways: from the participants of an action
 * (source, target, executing entity, game world instance and trajectory result), or from an
 * existing set of calculation parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public interface ITimelineContextProvider
    {
        void Provide(
            ITimelineCalculationContext context,
            Entity source,
            Entity target,
            Entity executingEntity,
            IGameworldInstance instance,
            TrajectoryResult trajectoryResult);
        void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters);
    }
}
