/*
 * Queued visualization step that returns a character from a side-step back to its source position.
 * Execute looks up the visual entity for the source entity and aligns the logical view direction
 * with the visual look direction. It then hands the move to the character controller together with
 * the item's finish callback, so the item completes when the controller calls back.
 */
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using System;

namespace RENSAREN.Client.Visualization.Items
{
    public class LeaveSideSteppingVisualizationItem : AVisualizationItem {
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly Entity mSource;
        private readonly Vector3D mSourceWorldPosition;
        private readonly ICoverType mCoverType;
        private readonly bool mAlwaysExecuteLeaveSideStep;
        private readonly bool mShouldCrouch;

        public LeaveSideSteppingVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity source, Vector3D sourceWorldPosition, ICoverType coverType, bool alwaysExecuteLeaveSideStep, bool shouldCrouch) {
            mVisualEntityRegistry = visualEntityRegistry;
            mSource = source;
            mSourceWorldPosition = sourceWorldPosition;
            mCoverType = coverType;
            mAlwaysExecuteLeaveSideStep = alwaysExecuteLeaveSideStep;
            mShouldCrouch = shouldCrouch;
        }

        public override void Execute() {
            IVisualEntity visualAgent;
            // Without a registered visual entity the step logs an error and returns without
            // requesting its finish callback.
            if (!mVisualEntityRegistry.TryGet<IVisualEntity>(mSource.Id, out visualAgent)) {
                Logger.Default.Error($"{this}.{nameof(Execute)}: Couldn't find visual entity");
                return;
            }

            PositionComponent sourcePosition;
            // The view direction is only updated when the entity has a position component; the
            // return move runs either way.
            if (visualAgent.Entity.TryGetComponent(out sourcePosition)) {
                // The look direction is scaled by 10 and rounded per axis. For example, (0.71,
                // -0.71) gives 7.1 and -7.1, which become (7, -7), keeping more precision than a
                // unit integer step would.
                var optimalLookDirection = new IntVector2D(
                    (int)Math.Round(visualAgent.LookDirection.X * 10),
                    (int)Math.Round(visualAgent.LookDirection.Y * 10));
                sourcePosition.SetViewDirection(optimalLookDirection);
            }

            // The cover type is passed as a lambda over the stored field, so the controller reads
            // it whenever it calls the lambda.
            visualAgent.CharacterController.ReturnFromSideStepping(mSourceWorldPosition, () => mCoverType, mAlwaysExecuteLeaveSideStep, GetFinishCallback(), mShouldCrouch);
        }

        public override string ToString() {
            return $"{nameof(LeaveSideSteppingVisualizationItem)}(source: {mSource}, sourceWorldPosition: {mSourceWorldPosition})";
        }
    }
}
