/*
 * Prepares an inventory item entity for display and returns a deferred step that spawns it. While
 * the storyboard is being created, the entity gains the visual state components it lacks, and all
 * of them share its StatusValueContainer. The visual entity is built through the factory's
 * CreateInventoryItem and added to the scene only when the returned item executes.
 */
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
            if (entity != null)
            {
                var statusValues = entity.GetComponent<StatusValueContainer>();
                // The three checks form one else-if chain on the combined conditions, so each call
                // adds at most one kind-specific component. A weapon that already has its weapon
                // visual state falls through to the armor and explosives checks.
                if (entity.HasComponent<WeaponDefinitionComponent>() && !entity.HasComponent<WeaponVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(entity, new WeaponVisualStateComponent(statusValues));
                }
                else if (entity.HasComponent<ArmorComponent>() && !entity.HasComponent<ArmorVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(entity, new ArmorVisualStateComponent(statusValues));
                }
                else if (entity.IsInventoryItemOfType(InventoryItemType.Explosives) && !entity.HasComponent<ExplosivesVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(entity, new ExplosivesVisualStateComponent(statusValues));
                }

                // This check is separate from the chain, so every non-null entity ends up with an
                // ItemVisualStateComponent. The HasComponent guards keep repeated calls from
                // adding any component twice.
                if (!entity.HasComponent<ItemVisualStateComponent>())
                {
                    mScene.EntitySystem.AddComponent(entity, new ItemVisualStateComponent(entity, statusValues));
                }
            }

            // A null entity skips all component setup but still yields an item, and that item
            // passes null to CreateInventoryItem.
            return new ActionAsVisualizationItem(() =>
            {
                var visualInventoryItemEntity = factory.CreateInventoryItem(entity);
                mScene.AddEntity(visualInventoryItemEntity);
            });
        }
    }
}
