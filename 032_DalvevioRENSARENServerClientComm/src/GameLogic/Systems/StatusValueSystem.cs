/*
 * Routes status value operations for an entity to its StatusValueContainer and announces each
 * resulting modification twice. One announcement is a visualization item, produced only when a
 * gameworld instance with a visualization factory is known; the other is a
 * StatusValueChangedEvent. Operations on a null entity, or on one without a container, do nothing
 * and return null. Modifiers of StatusValueModifierComponents are attached when such a component
 * is added and detached when it is removed. The tracked gameworld instance and a lazily fetched
 * campaign entity are used to evaluate trigger conditions against mission or campaign status
 * values.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Published once per modification, after the visualization update for that same modification.
    /// </summary>
    public class StatusValueChangedEvent : IEvent
    {
        public Entity Entity { get; set; }
        public StatusValueModification StatusValueModification { get; set; }

        public override string ToString()
        {
            // Produces text such as StatusValueChangedEvent(entity: …, modification: …), using the
            // ToString of the entity and of the modification.
            return string.Format("{0}(entity: {1}, modification: {2})", nameof (StatusValueChangedEvent), this.Entity, this.StatusValueModification);
        }
    }

    public class StatusValueSystem : AnEventPublisher, IStatusValueSystem,
        IEventListener<ComponentAddedEvent<StatusValueModifierComponent>>,
        IEventListener<ComponentRemovedEvent>,
        IEventListener<GameworldInstanceCreatedEvent>, 
        IEventListener<GameworldInstanceDisposedEvent>
    {
        private readonly EntitySystem mEntitySystem;
        private Entity mCampaignEntity;
        /// <summary>
        /// Set by GameworldInstanceCreatedEvent and cleared by GameworldInstanceDisposedEvent.
        /// While it is null, no visualization items are produced and mission conditions evaluate to
        /// false.
        /// </summary>
        private IGameworldInstance mGameworldInstance;

        private Entity CampaignEntity
        {
            // Fetched on first use and cached. While GetCampaignEntity returns null the lookup is
            // repeated on each access, and the cached entity is not cleared when a gameworld
            // instance is disposed.
            get { return this.mCampaignEntity ?? (this.mCampaignEntity = this.mEntitySystem.GetCampaignEntity()); }
        }

        public StatusValueSystem(EntitySystem entitySystem)
        {
            this.mEntitySystem = entitySystem;
        }

        public void On(ComponentAddedEvent<StatusValueModifierComponent> eventData)
        {
            // Attach returns null when the entity has no container, so on such entities the
            // component has no effect.
            this.Attach(eventData.Entity, eventData.Component.Modifier);
        }

        public void On(ComponentRemovedEvent eventData)
        {
            // ComponentRemovedEvent is not generic, so the component type is checked here.
            if (eventData.Component is StatusValueModifierComponent)
            {
                StatusValueModifierComponent component = eventData.Component as StatusValueModifierComponent;
                this.Detach(eventData.Entity, component.Modifier);
            }
        }

        /// <summary>
        /// Only InvalidOperationException from the container is caught. It is rethrown with the
        /// entity prepended to the message and the original kept as the inner exception, so a
        /// message "X" becomes "&lt;entity&gt;: X".
        /// </summary>
        public StatusValueModification ApplyDelta(Entity entity, int id, float delta)
        {
            try
            {
                StatusValueContainer component;
                if (entity != null && entity.TryGetComponent<StatusValueContainer>(out component))
                {
                    StatusValueModification svm = component.ApplyDelta(id, delta);
                    this.PublishStatusValueChange(entity, svm);
                    return svm;
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(string.Format("{0}: {1}", entity, ex.Message), ex);
            }
            return null;
        }

        public StatusValueModification SetModifiedValue(Entity entity, int id, float value)
        {
            StatusValueContainer component;
            if (entity != null && entity.TryGetComponent<StatusValueContainer>(out component))
            {
                StatusValueModification svm = component.SetModifiedValue(id, value);
                this.PublishStatusValueChange(entity, svm);
                return svm;
            }
            return null;
        }

        public StatusValueModification SetUnmodifiedValue(Entity entity, int id, float value)
        {
            StatusValueContainer component;
            if (entity != null && entity.TryGetComponent<StatusValueContainer>(out component))
            {
                StatusValueModification svm = component.SetUnmodifiedValue(id, value);
                this.PublishStatusValueChange(entity, svm);
                return svm;
            }
            return null;
        }

        public StatusValueModification SetToMaximum(Entity entity, int id)
        {
            if (entity != null)
            {
                StatusValueContainer svc;
                if (entity.TryGetComponent<StatusValueContainer>(out svc))
                {
                    StatusValue v;
                    if (svc.TryGet(id, out v))
                    {
                        // The delta is the distance to the maximum: Value 30 with MaxValue 100
                        // applies +70. Going through ApplyDelta means the change is reported like
                        // any other delta.
                        StatusValueModification svm = svc.ApplyDelta(id, v.MaxValue - v.Value);
                        this.PublishStatusValueChange(entity, svm);
                        return svm;
                    }
                }
            }
            return null;
        }

        public StatusValueModification SetMinValue(Entity entity, int id, float value)
        {
            if (entity != null)
            {
                StatusValueContainer svc;
                if (entity.TryGetComponent<StatusValueContainer>(out svc))
                {
                    StatusValue v;
                    // An unknown id returns null without calling the container.
                    if (svc.TryGet(id, out v))
                    {
                        StatusValueModification svm = svc.SetMinValue(id, value);
                        // The container may also return null, and then nothing is published.
                        if (svm != null)
                        {
                            this.PublishStatusValueChange(entity, svm);
                        }

                        return svm;
                    }
                }
            }
            return null;
        }

        private void PublishStatusValueChange(Entity entity, StatusValueModification statusValueModification)
        {
            // The visualization item is optional, while the StatusValueChangedEvent below is
            // always published.
            if (this.mGameworldInstance?.VisualizationItemFactory != null)
            {
                IVisualizationItem statusValueUpdate = this.mGameworldInstance.VisualizationItemFactory.CreateStatusValueUpdate(entity, statusValueModification);
                this.mGameworldInstance.VisualizationPublisher.Publish(statusValueUpdate);
            }

            Publish(new StatusValueChangedEvent
            {
                Entity = entity,
                StatusValueModification = statusValueModification
            });
        }

        public IEnumerable<StatusValueModification> Attach(Entity entity, IEnumerable<StatusValueModifier> modifiers)
        {
            StatusValueContainer component;
            if (entity != null && entity.TryGetComponent<StatusValueContainer>(out component))
            {
                // Each modification is published before the collection is returned, and
                // StateSystem adds the returned modifications to its StateChanges.
                IEnumerable<StatusValueModification> svm = component.Attach(modifiers);
                foreach (StatusValueModification svModification in svm)
                {
                    this.PublishStatusValueChange(entity, svModification);
                }

                return svm;
            }
            return null;
        }

        public IEnumerable<StatusValueModification> Detach(Entity entity, IEnumerable<StatusValueModifier> modifiers)
        {
            StatusValueContainer component;
            if (entity != null && entity.TryGetComponent<StatusValueContainer>(out component))
            {
                IEnumerable<StatusValueModification> svm = component.Detach(modifiers);
                foreach (StatusValueModification svModification in svm)
                {
                    this.PublishStatusValueChange(entity, svModification);
                }

                // Returns the same collection that was published; a null result means the entity
                // has no container.
                return svm;
            }
            return null;
        }

        /// <summary>
        /// A missing instance, entity or container is logged and yields false, as does an unknown
        /// target.
        /// </summary>
        public bool Evaluate(StatusValueTriggerCondition condition)
        {
            StatusValueContainer component;
            switch (condition.Target)
            {
                case StatusValueConditionTarget.Mission:
                    if (mGameworldInstance != null)
                    {
                        // Mission conditions are checked against the current instance's
                        // environment entity.
                        if (mGameworldInstance.EnvironmentEntity.TryGetComponent<StatusValueContainer>(out component))
                        {
                            return component.Evaluate(condition);
                        }
                        else
                        {
                            Logger.Default.Error(string.Format("{0}.{1}(): Environment entity doesn't have a {2}", nameof(StatusValueSystem), nameof(Evaluate), nameof(StatusValueContainer)));
                        }
                    }
                    else
                    {
                        Logger.Default.Error(string.Format("{0}.{1}(): No {2}", nameof(StatusValueSystem), nameof(Evaluate), "GameworldInstance"));
                    }
                    return false;
                case StatusValueConditionTarget.Campaign:
                    // A missing campaign entity or a missing container is logged.
                    if (this.CampaignEntity != null && this.CampaignEntity.TryGetComponent<StatusValueContainer>(out component))
                    {
                        return component.Evaluate(condition);
                    }
                    else
                    {
                        Logger.Default.Error(string.Format("{0}.{1}(): Campaign entity doesn't have a {2}", nameof(StatusValueSystem), nameof(Evaluate), nameof(StatusValueContainer)));
                    }
                    return false;
                default:
                    Logger.Default.Error(string.Format("Couldn't evaluate target {0} for {1}", condition.Target, nameof(StatusValueTriggerCondition)));
                    return false;
            }
        }

        public void On(GameworldInstanceCreatedEvent eventData)
        {
            mGameworldInstance = eventData.GameworldInstance;
        }

        public void On(GameworldInstanceDisposedEvent eventData)
        {
            mGameworldInstance = null;
        }
    }
}
