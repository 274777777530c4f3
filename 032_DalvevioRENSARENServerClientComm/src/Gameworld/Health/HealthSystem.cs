/*
 * Turns state changes of an entity's health and consciousness components into visualization
 * updates. It also marks entities that enter the Dead or Shock state with a JustDiedComponent.
 * Entering Dead additionally publishes an EntityDiedEvent, the event type DeathSystem.On takes.
 * The marker is cleared by a visualization action queued after each executed skill, so it lasts
 * from the state change until that action runs.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health
{
    public class HealthSystem : AnEventPublisher, IHealthSystem
    {
        private readonly IGameworldInstance mGameworldInstance;

        public HealthSystem(IGameworldInstance instance)
        {
            mGameworldInstance = instance;
        }

        public void On(SkillWasExecutedEvent eventData)
        {
            EntitySystem entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
            IEnumerable<Entity> entities = entitySystem.GetEntitiesWithComponent<JustDiedComponent>();

            mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(
                () =>
                {
                    foreach (Entity entity in entities)
                    {
                        // Removal happens when the visualization item runs this action, not while
                        // this handler executes.
                        entitySystem.RemoveComponents<JustDiedComponent>(entity);
                    }
                }));
        }

        public void On(StateChangeEvent eventData)
        {
            if (eventData.Component is HealthStateComponent)
            {
                mGameworldInstance.VisualizationItemFactory.PublishHealthStateUpdate(eventData.Entity, eventData.NewState);

                // A null new state still gets the visualization update above, but it adds no
                // marker and publishes nothing.
                if (eventData.NewState != null)
                {
                    if ((eventData.NewState.Id == GameLogicIDs.States.Dead) || (eventData.NewState.Id == GameLogicIDs.States.Shock))
                    {
                        // The guard keeps a single marker when an entity moves from Shock to Dead.
                        if (!eventData.Entity.HasComponent<JustDiedComponent>()) {
                            mGameworldInstance.MetaSystemsContext.EntitySystem.AddComponent<JustDiedComponent>(eventData.Entity, new JustDiedComponent());
                        }
                    }
                    
                    if (eventData.NewState.Id == GameLogicIDs.States.Dead)
                    {
                        Publish(new EntityDiedEvent { Entity = eventData.Entity });
                    }
                }
            }
            // This is not an else branch, so each component type is checked on its own.
            if (eventData.Component is ConsciousnessStateComponent)
            {
                mGameworldInstance.VisualizationItemFactory.PublishConsciousnessStateUpdate(eventData.Entity, eventData.NewState);
            }
        }
    }
}
