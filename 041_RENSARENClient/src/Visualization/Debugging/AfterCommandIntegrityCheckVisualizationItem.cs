/*
 * Walks every entity that has a position component and, for each one that also has a visual entity
 * in the registry, compares the logic-side view direction with the visual look direction after
 * normalizing both. Execute is the entry point and runs only this orientation check, using the
 * gameworld and registry supplied at construction.
 */
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class AfterCommandIntegrityCheckVisualizationItem : AVisualizationItem
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public AfterCommandIntegrityCheckVisualizationItem(IGameworldInstance gameworldInstance, IVisualEntityRegistry visualEntityRegistry)
        {
            mGameworldInstance = gameworldInstance;
            mVisualEntityRegistry = visualEntityRegistry;
        }

        public override void Execute()
        {
            CheckOrientation();
        }

        private void CheckOrientation()
        {
            foreach (var entityComponentTuple in mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<IPositionComponent>())
            {
                IGenericVisualEntity visualEntity;
                // The registry lookup is keyed by the entity's Id, and entities without a visual
                // counterpart are skipped.
                if (mVisualEntityRegistry.TryGet(entityComponentTuple.Key.Id, out visualEntity))
                {
                    // Both directions are normalized so that their dot product is the cosine of
                    // the angle between them, e.g. 1 for identical directions and -1 for opposite
                    // ones.
                    var currentViewDirection = entityComponentTuple.Value.ViewDirection.ToVector2D().Normalize();
                    var look = visualEntity.LookDirection.Normalize();
                    var dotProduct = Vector2D.DotProduct(currentViewDirection, look);
                }
            }
        }
    }
}
