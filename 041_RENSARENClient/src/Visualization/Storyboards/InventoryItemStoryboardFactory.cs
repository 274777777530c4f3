using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using JetBrains.Annotations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Visualization.Storyboards
{
    [IgnoreForCoverage]
    public class InventoryItemStoryboardFactory
    {
        private readonly IScene mScene;

        public InventoryItemStoryboardFactory(IScene scene) { mScene = scene; }

        public IVisualizationItem CreateStoryboard([CanBeNull] Entity entity,  IVisualEntityFactory factory)
        {
            // A null entity skips component setup entirely but still yields an item that passes
            // null to the factory when it runs.
            var e = entity;
            if (e != null)
            {
                var statusValues = e.GetComponent<StatusValueContainer>();
                // Only the first matching category gets a visual state: an entity that is both a
                // weapon and armor receives only the weapon state. The HasComponent checks make
                // repeat calls for the same entity add nothing twice.
                if (e.HasComponent<WeaponDefinitionComponent>() && !e.HasComponent<WeaponVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(e, new WeaponVisualStateComponent(statusValues));
                }
                else if (e.HasComponent<ArmorComponent>() && !e.HasComponent<ArmorVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(e, new ArmorVisualStateComponent(statusValues));
                }
                else if (e.IsInventoryItemOfType(InventoryItemType.Explosives) && !e.HasComponent<ExplosivesVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(e, new ExplosivesVisualStateComponent(statusValues));
                }

                // Every non-null item gets a generic item visual state, in addition to any
                // category-specific one added above.
                if (!e.HasComponent<ItemVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(e, new ItemVisualStateComponent(e, statusValues));
                }
            }

            // Visual entity creation is deferred to execution, after the components above are
            // already attached.
            return new ActionAsVisualizationItem(() =>
            {
                var visualInventoryItemEntity = factory.CreateInventoryItem(entity);
                mScene.AddEntity(visualInventoryItemEntity);
            });
        }
    }
}
