/*
 * Plays one entity's move into cover on screen. Execute finds the visual entity by the game
 * entity's id and asks it to move into the given cover type. It also passes the finish callback,
 * so the visualization queue learns when the move is done.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization
{
    public class MoveIntoCoverVisualizationItem : AVisualizationItem
    {
        private readonly ICoverType mCoverType;
        private readonly Entity mEntity;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public MoveIntoCoverVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity entity, ICoverType coverType)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mCoverType = coverType;
            mEntity = entity;
        }

        public override void Execute()
        {
            IVisualEntity visualEntity;
            // If no visual entity is registered under this id, an error is logged and Execute
            // returns without calling MoveIntoCover.
            if (!mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity))
            {
                Logger.Default.Error($"Couldn't update cover for {mEntity} because the visual entity wasn't found!");
                return;
            }
            visualEntity.MoveIntoCover(mCoverType, GetFinishCallback());
        }

        public override string ToString()
        {
            return $"{nameof(MoveIntoCoverVisualizationItem)}(entity: {mEntity}, coverType: {mCoverType})";
        }
    }
}
