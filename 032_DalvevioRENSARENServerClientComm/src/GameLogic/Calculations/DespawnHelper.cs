/*
 * Takes an entity out of play by cancelling the triggers it is the source of, removing it from its
 * team, deactivating its detection components and finally dropping its team component. A separate
 * method builds the matching visualization: wait for movement to end, refresh the visual state,
 * hide the character, and then run any extra items the caller passes in.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    [SuppressMessage("ReSharper", "PubliceAPI")]
    public static class DespawnHelper {
        /// <summary>
        /// Order matters here: the team component is read to remove the entity from its team before
        /// the component itself is removed at the end.
        /// </summary>
        public static void DespawnEntity(Entity entity, IGameworldInstance gameworldInstance) {
            // Cancel triggers where entity is source
            gameworldInstance.TriggerSystem.RemoveAllTriggersWithSourceEntity(entity);

            // Kick from team
            TeamComponent teamComponent;
            if (entity.TryGetComponent(out teamComponent)) {
                teamComponent.Team.Remove(entity);
            }

            // Disable detection
            entity.DeactivateComponents<DetectionComponent>();
            entity.DeactivateComponents<CanBeDetectedComponent>();

            // Finally remove the team component which serves as an indication of non-being-part-of-team
            gameworldInstance.MetaSystemsContext.EntitySystem.RemoveComponent(entity, teamComponent, true);
        }

        /// <summary>
        /// The three fixed items run in sequence, and otherVisualizationItems, when given, runs
        /// only after the character has been hidden.
        /// </summary>
        public static IVisualizationQueue CreateDespawnVisualizationItems(IVisualizationItemFactory visualizationItemFactory, Entity entity, IVisualizationQueue otherVisualizationItems = null) {
            IVisualizationQueue resultQueue = new VisualizationQueue("")
                .Then(visualizationItemFactory.CreateWaitForMovementEndVisualizationItem())
                .Then(visualizationItemFactory.CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(entity))
                .Then(visualizationItemFactory.CreateFinallyHideCharacterVisualizationItem(entity));

            if (otherVisualizationItems != null) {
                resultQueue.Then(otherVisualizationItems);
            }

            return resultQueue;
        }
    }
}
