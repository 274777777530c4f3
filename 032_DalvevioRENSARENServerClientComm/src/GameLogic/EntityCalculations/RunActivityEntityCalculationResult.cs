/*
 * Result that runs one activity described by a BasicActivityParameter, either directly or through
 * the activity system's try path. The activity comes from the parameter's reference, or else from
 * a lookup by id in the global static data; with neither, an error is logged and nothing runs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    #region Usings

    #endregion

    public class RunActivityEntityCalculationResult : ACalculationResult
    {
        #region Constructors and Destructors

        public RunActivityEntityCalculationResult(Entity target, BasicActivityParameter parameter, bool tryRun) : base(target)
        {
            mTryRun = tryRun;
            mParameter = parameter;
        }

        #endregion

        #region Members

        private readonly BasicActivityParameter mParameter;
        /// <summary>
        /// Chooses between the two activity system entry points below.
        /// </summary>
        private readonly bool mTryRun;

        #endregion

        #region Public Methods and Operators

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var activityRef = mParameter.Activity;

            if (activityRef == null)
            {
                // Id 0 counts as absent and an id missing from the global activities table is
                // rejected the same way, so the indexer below only ever sees known ids.
                if (mParameter.ActivityId == 0 ||
                    !gameworldInstance.StaticData.Globals.Activities.DoesContain((ulong)mParameter.ActivityId))
                {
                    Logger.Debug.Error("RunActivityEntityCalculationResult.ApplySingleStateChange(): No Activity and No/Invalid Activity ID!");
                    // Continue rather than Break, so a misconfigured activity does not stop the
                    // results that follow.
                    return ControlFlowResult.Continue;
                }

                activityRef = gameworldInstance.StaticData.Globals.Activities[(ulong)mParameter.ActivityId];
            }

            // TryRunActivity replaces RunActivity when mTryRun is set; both receive identical
            // arguments.
            if (!mTryRun)
            {
                gameworldInstance.ActivitySystem.RunActivity(
                    activityRef,
                    mParameter.ActivityContext,
                    mParameter.Source,
                    mParameter.TargetPosition,
                    mParameter.Target,
                    mParameter.ExecutingEntity,
                    mParameter.TargetAreaId);
            }
            else
            {
                gameworldInstance.ActivitySystem.TryRunActivity(
                    activityRef,
                    mParameter.ActivityContext,
                    mParameter.Source,
                    mParameter.TargetPosition,
                    mParameter.Target,
                    mParameter.ExecutingEntity,
                    mParameter.TargetAreaId);
            }

            return ControlFlowResult.Continue;
        }

        #endregion
    }
}
