/*
 * Queued visualization step that moves a character from its source position into a side-step
 * toward a target position. The constructor converts the optional side-step direction from the
 * shared math vector type into a Unity vector. Execute resolves the source entity's visual
 * counterpart and forwards the positions, all stored flags and the finish callback to the
 * character controller, which signals when the move is done.
 */
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Visualization.Items
{
    public class SideSteppingVisualizationItem : AVisualizationItem {

        private readonly Entity mSource;
        private readonly Vector3 mSourceWorldPosition;
        private readonly Vector3 mTargetWorldPosition;
        private readonly bool mIsAiming;
        private readonly bool mForceNewSideStepping;
        private readonly bool mUseExplicitSideStepExit;
        /// <summary>
        /// Null when no explicit side-step direction was supplied; the controller receives that
        /// null unchanged.
        /// </summary>
        private readonly Vector3? mSideStepDirection;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly bool mIsOverwatch;

        public SideSteppingVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity source, Vector3 sourceWorldPosition, Vector3 targetWorldPosition, Vector3D? sideStepDirection, bool isAiming, bool forceNewSideStepping, bool useExplicitSideStepExit, bool isOverwatch) {
            mVisualEntityRegistry = visualEntityRegistry;
            mSource = source;
            mSourceWorldPosition = sourceWorldPosition;
            mTargetWorldPosition = targetWorldPosition;
            mIsAiming = isAiming;
            mForceNewSideStepping = forceNewSideStepping;
            mUseExplicitSideStepExit = useExplicitSideStepExit;
            // The null-conditional keeps a missing direction as null instead of turning it into a
            // zero vector.
            mSideStepDirection = sideStepDirection?.ToVector3();
            mIsOverwatch = isOverwatch;
        }

        public override void Execute() {
            IVisualEntity visualAgent;
            // If the registry has no visual entity for the source, the step only logs an error and
            // never requests its finish callback.
            if (!mVisualEntityRegistry.TryGet<IVisualEntity>(mSource.Id, out visualAgent)) {
                Logger.Default.Error($"{this}.{nameof(Execute)}: Couldn't find visual entity");
                return;
            }

			// The finish callback is obtained here and owned by the controller, which decides when
			// this item counts as done.
			visualAgent.CharacterController.SideStepping(mSourceWorldPosition, mTargetWorldPosition, mSideStepDirection, mIsAiming, mForceNewSideStepping, mUseExplicitSideStepExit, GetFinishCallback(), mIsOverwatch);
        }

        public override string ToString() {
            return $"{nameof(SideSteppingVisualizationItem)}(source: {mSource}, sourceWorldPosition: {mSourceWorldPosition}, targetWorldPosition: {mTargetWorldPosition})";
        }
    }
}
