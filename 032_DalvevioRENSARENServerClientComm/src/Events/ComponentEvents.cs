/*
 * Event types announcing component lifecycle changes on an entity: addition, deactivation,
 * reactivation and removal. Generic variants bind the component's static type and take both values
 * through a constructor into readonly fields. Non-generic variants expose mutable public fields
 * typed as IComponent, to be filled by an object initializer. Each overrides ToString to give a
 * readable log line naming the event, the component type where generic, and the entity.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Gameworld.Entities;
    using global::RENSAREN.Core.Compatibility.Components;

    public class ComponentAddedEvent<T> : IEvent where T : IComponent {
        public readonly T Component;
        public readonly Entity Entity;

        public ComponentAddedEvent(Entity entity, T component) {
            this.Entity = entity;
            this.Component = component;
        }

        /// <inheritdoc />
        public override string ToString() {
            // A literal name is used because the generic class's own type name carries an arity
            // suffix; for a component type named Foo this prints "ComponentAddedEvent<Foo>(entity:
            // ...)".
            return string.Format("{0}<{1}>(entity: {2})", "ComponentAddedEvent", typeof(T).Name, Entity);
        }
    }

    public class ComponentDeactivatedEvent : IEvent {
        public IComponent Component;
        public Entity Entity;

        /// <inheritdoc />
        public override string ToString() {
            return string.Format("{0}(entity: {1}, component: {2})", typeof(ComponentDeactivatedEvent).Name, Entity, Component);
        }
    }

    public class ComponentDeactivatedEvent<T> : IEvent where T : IComponent {
        public readonly T Component;
        public readonly Entity Entity;

        public ComponentDeactivatedEvent(Entity entity, T component) {
            this.Entity = entity;
            this.Component = component;
        }

        /// <inheritdoc />
        public override string ToString() {
            // The non-generic class supplies the prefix, giving "ComponentDeactivatedEvent<Foo>"
            // rather than the generic type's arity-suffixed name "ComponentDeactivatedEvent`1".
            return string.Format("{0}<{1}>(entity: {2}, component: {3})", typeof(ComponentDeactivatedEvent).Name, typeof(T).Name, Entity, Component);
        }
    }

    public class ComponentReactivatedEvent : IEvent {
        public IComponent Component;
        public Entity Entity;

        /// <inheritdoc />
        public override string ToString() {
            return string.Format("{0}(entity: {1}, component: {2})", typeof(ComponentReactivatedEvent).Name, Entity, Component);
        }
    }

    public class ComponentReactivatedEvent<T> : IEvent where T : IComponent {
        public readonly T Component;
        public readonly Entity Entity;

        public ComponentReactivatedEvent(Entity entity, T component) {
            this.Entity = entity;
            this.Component = component;
        }

        /// <inheritdoc />
        public override string ToString() {
            // Same naming approach as the deactivated variant, borrowing the non-generic class's
            // name.
            return string.Format("{0}<{1}>(entity: {2}, component: {3})", typeof(ComponentReactivatedEvent).Name, typeof(T).Name, Entity, Component);
        }
    }

    public class ComponentRemovedEvent : IEvent {
        public IComponent Component;
        public Entity Entity;

        /// <inheritdoc />
        public override string ToString() {
            return string.Format("{0}(entity: {1}, component: {2})", typeof(ComponentRemovedEvent).Name, Entity, Component);
        }
    }
}
