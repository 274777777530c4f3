/*
 * Moves the camera to a position registered under a trigger id. During ApplyTo the calculation
 * takes the environment's trigger-position component, the trigger id and an optional alignment
 * flag from the trigger context, and queues a result that holds them. The position itself is
 * looked up only when CreateVisualizationItem runs, so a trigger id that is unknown at that point
 * yields no visualization item. The result picks either a position-only camera move or a move that
 * also takes the trigger's orientation.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class MoveCameraToTriggerIdCalculation : ASourceCalculation {

        [fsIgnore]
        public override System.Collections.Generic.IEnumerable<string> RequiredContextEntries {
            get {
                yield return TriggerActivity.ContextEntries.TriggerId;
                // AnimatorValueBool is listed whichever entry ContextEntryValue names.
                yield return TriggerActivity.ContextEntries.AnimatorValueBool;
            }
        }

        /// <summary>
        /// When true, the camera move gets ScreenBorder.ALWAYS_MOVE instead of null constraints.
        /// </summary>
        public bool MoveAlways { get; set; }

        /// <summary>
        /// Names the context entry whose string decides orientation alignment, and defaults to
        /// AnimatorValueBool.
        /// </summary>
        public string ContextEntryValue { get; set; } = TriggerActivity.ContextEntries.AnimatorValueBool;

        [UsedImplicitly]
        public MoveCameraToTriggerIdCalculation() {}

        public override void ApplyTo(ActivityParameters activityContext) {
            var triggerPositionComponent =
                activityContext.GameworldInstance.EnvironmentEntity.GetComponent<ITriggerPositionComponent>();

            string triggerId = activityContext.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TriggerId);

            // Alignment stays off when the entry is absent. It turns on only for the exact,
            // case-sensitive string "true", so "True" or "1" leave it off.
            bool alignToTriggerOrientation = false;
            if (activityContext.SourceWorkspace.TriggerActivityContext.HasString(ContextEntryValue)) {
                alignToTriggerOrientation =
                    activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntryValue) == "true";
            }

            // The move is queued as not interruptable with an early exit distance of 1.0, values
            // fixed here rather than taken from configuration.
            activityContext.ResultBuilder.AddSourceResult(
                new MoveCameraToTriggerIdCalculationResult(triggerPositionComponent, triggerId, false, 1.0f, alignToTriggerOrientation, MoveAlways));
        }

    }

    public class MoveCameraToTriggerIdCalculationResult : ACalculationResult {
        private readonly string mTriggerId;
        private readonly bool mIsInterruptable;
        private readonly float mEarlyExitDistance;
        private readonly bool mAlignToTriggerOrientation;
        private readonly ITriggerPositionComponent mTriggerPositionComponent;
        private readonly bool mMoveAlways;

        public MoveCameraToTriggerIdCalculationResult(
            ITriggerPositionComponent triggerPositionComponent,
            string triggerId,
            bool isInterruptable,
            float earlyExitDistance,
            bool alignToTriggerOrientation,
            bool moveAlways) : base(null) {
            mTriggerPositionComponent = triggerPositionComponent;
            mTriggerId = triggerId;
            mIsInterruptable = isInterruptable;
            mEarlyExitDistance = earlyExitDistance;
            mAlignToTriggerOrientation = alignToTriggerOrientation;
            mMoveAlways = moveAlways;
        }

        public override GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            SpawnPreviewInformation spawnPreviewInformation;

            // The lookup uses the component captured in ApplyTo at visualization time, so it sees
            // whatever positions that component holds then.
            if (mTriggerPositionComponent.TryGet(mTriggerId, out spawnPreviewInformation)) {
                // Null constraints pass no screen-border rule to the factory.
                ScreenBorder constraints = mMoveAlways ? ScreenBorder.ALWAYS_MOVE : null;

                if (mAlignToTriggerOrientation) {
                    // The aligned move targets the center of gravity and also takes the stored
                    // orientation.
                    return visualizationItemFactory.CreateCameraMoveToPositionAndRotationVisualizationItem(
                        new CameraTargetPosition(spawnPreviewInformation.CenterOfGravity), spawnPreviewInformation.Orientation, constraints, mIsInterruptable,
                        mEarlyExitDistance);
                }

                return visualizationItemFactory.CreateCameraMoveToPositionVisualizationItem(
                    new CameraTargetPosition(spawnPreviewInformation.CenterOfGravity), constraints, mIsInterruptable, mEarlyExitDistance);
            }

            // An unresolved trigger id yields null rather than an error, so callers must handle a
            // missing item.
            return null;
        }
    }
}
