/*
 * Turns one entity's aiming pose on or off on its visual counterpart. It passes the finish
 * callback so the visualization sequence goes on once the visual entity reports completion.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization
{
    public class SetAimingVisualizationItem : AVisualizationItem
    {
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly bool mIsAiming;
        private readonly Entity mTarget;

        public SetAimingVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity target, bool isAiming)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mTarget = target;
            mIsAiming = isAiming;
        }

        public override void Execute()
        {
            IVisualEntity visualEntity;
            // An unregistered entity id makes Execute return quietly, with no log entry and no
            // SetAiming call.
            if (!mVisualEntityRegistry.TryGet(mTarget.Id, out visualEntity))
            {
                return;
            }
            visualEntity.SetAiming(mIsAiming, GetFinishCallback());
        }
    }
}
