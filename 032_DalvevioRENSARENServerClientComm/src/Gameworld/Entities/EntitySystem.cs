/*
 * Tracks registered entities by integer id and assigns each one to a named stage taken from a
 * stack. All component changes go through this class so that it can publish events as they happen.
 * New registrations join the stage on top of the stack. Popping a stage unregisters every entity
 * still assigned to it, and does so without publishing events. Enumerating the system yields the
 * entities grouped by stage. Removal, deactivation and reactivation publish a general event for
 * each component, while additions and the typed variants reach only subscribers for types set up
 * with RegisterCustomEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    /// <summary>
    /// Simple entity manager.
    /// </summary>
    public sealed class EntitySystem : AnEventPublisher, IEnumerable<IGrouping<EntitySystem.Stage, Entity>> {
        /// <summary>
        /// Starting capacity for both entity dictionaries; they grow past it as needed.
        /// </summary>
        private const int INITIAL_CAPACITY = 20;

        /// <summary>
        /// Maps each component type to a callback that publishes the typed added event; only
        /// RegisterCustomEvent fills it. The two dictionaries below do the same for deactivation
        /// and reactivation.
        /// </summary>
        private readonly Dictionary<Type, Action<Entity, IComponent>> mCustomComponentAddedEvent = new Dictionary<Type, Action<Entity, IComponent>>();
        private readonly Dictionary<Type, Action<Entity, IComponent>> mCustomComponentDeactivatedEvent = new Dictionary<Type, Action<Entity, IComponent>>();
        private readonly Dictionary<Type, Action<Entity, IComponent>> mCustomComponentReactivatedEvent = new Dictionary<Type, Action<Entity, IComponent>>();
        /// <summary>
        /// Every registered entity has an entry here and in mIndexDict, and the two are added to
        /// and removed from together. Values are Stage instances compared by reference, because
        /// Stage defines no equality of its own.
        /// </summary>
        private readonly Dictionary<Entity, Stage> mEntityStageDict = new Dictionary<Entity, Stage>(INITIAL_CAPACITY);
        private readonly Dictionary<int, Entity> mIndexDict = new Dictionary<int, Entity>(INITIAL_CAPACITY);
        /// <summary>
        /// Only the top stage matters for registration. PopStage removes it, and HasStage is the
        /// only member that looks below it.
        /// </summary>
        private readonly Stack<Stage> mStages = new Stack<Stage>();
        /// <summary>
        /// Holds the most recently generated id, not the next free one, because CreateEntity
        /// increments before use.
        /// </summary>
        private int mNextID = 1;

        /// <summary>
        /// Throws KeyNotFoundException for an id that is not registered; use TryGet when the id may
        /// be absent.
        /// </summary>
        public Entity this[int agentId] {
            get { return mIndexDict[agentId]; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EntitySystem() {
            // The default stage gives Register and RegisterWithoutEvents a stage to Peek before
            // any caller pushes one.
            PushStage(DEFAULT_STAGE_NAME);
        }

        /// <summary>
        /// Stages have no equality members, so two stages pushed with the same identifier are
        /// distinct keys and distinct groups; only HasStage compares identifiers.
        /// </summary>
        public class Stage {
            public readonly string Identifier;

            public Stage(string identifier) {
                Identifier = identifier;
            }
        }

        public const string DEFAULT_STAGE_NAME = "<DEFAULT>";

        /// <summary>
        /// Only stages that currently hold at least one entity appear. GroupBy reads the dictionary
        /// once, on the first MoveNext.
        /// </summary>
        public IEnumerator<IGrouping<Stage, Entity>> GetEnumerator() {
            return
                mEntityStageDict.GroupBy(kvp => kvp.Value, kvp => kvp.Key)
                                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// Calling this again for the same T replaces its callbacks rather than adding a second
        /// set. The cast inside each lambda holds because the publish helpers invoke a callback
        /// only when the component is an instance of its key type.
        /// </summary>
        public void RegisterCustomEvent<T>() where T: IComponent {
            mCustomComponentAddedEvent[typeof (T)] = (e, c) =>
                Publish(new ComponentAddedEvent<T>(e, (T) c));
            mCustomComponentDeactivatedEvent[typeof (T)] = (e, c) =>
                Publish(new ComponentDeactivatedEvent<T>(e, (T) c));
            mCustomComponentReactivatedEvent[typeof (T)] = (e, c) =>
                Publish(new ComponentReactivatedEvent<T>(e, (T) c));
        } 

        /// <summary>
        /// Pushing does not move existing entities; only later registrations join the new stage.
        /// </summary>
        public void PushStage(string identifier) {
            mStages.Push(new Stage(identifier));
        }

        public bool HasStage(string stageIdentifier) {
            return mStages.Any(s => s.Identifier == stageIdentifier);
        }

        /// <summary>
        /// Entities are collected into a list first because unregistering edits the dictionary
        /// being filtered, and their components are removed with events suppressed. Popping an
        /// empty stack throws. Once the default stage is gone, Register and RegisterWithoutEvents
        /// throw at Peek until another stage is pushed.
        /// </summary>
        public void PopStage() {
            var stage = mStages.Pop();
            foreach(var entity in mEntityStageDict.Where(entityStage=>entityStage.Value==stage).SelectKeys().ToList()) {
                UnregisterInternal(entity, false);
            }
        }

        /// <summary>
        /// The entity is created but not registered. Example: with mNextID at 1, the result has id
        /// 2 and mNextID becomes 2.
        /// </summary>
        public Entity CreateEntity() {
            return new Entity(++mNextID);
        }
        
        /// <summary>
        /// If the id is already registered, that entity is unregistered first, which publishes
        /// removal events for its components. The caller still has to register the returned entity.
        /// </summary>
        public Entity CreateEntity(int id) {
            Entity existing;
            TryGet(id, out existing);
            if(existing != null) {
                Unregister(mIndexDict[id]);
            }
            return new Entity(id);
        }

        /// <summary>
        ///     Use this after loading from file.
        /// </summary>
        public void UpdateNextFreeId() {
            // Throws on an empty system, since Max has no elements to compare. Example: registered
            // ids 3 and 7 set mNextID to 8, and the next CreateEntity() then returns id 9.
            var maxId = mEntityStageDict.Keys.Max(e => e.Id);
            mNextID = maxId + 1;
        }

        public bool TryGet(int agentId, out Entity entity) {
            return mIndexDict.TryGetValue(agentId, out entity);
        }

        public bool Contains(int agentId) {
            return mIndexDict.ContainsKey(agentId);
        }

        /// <summary>
        /// Adds the entity to the top stage with whatever components it already carries; no
        /// override check runs and no added events fire.
        /// </summary>
        public void RegisterWithoutEvents(Entity entity) {
            if(mIndexDict.ContainsKey(entity.Id)) {
                throw new InvalidOperationException("Tried to add existing entity: " + entity);
            }
            mIndexDict.Add(entity.Id, entity);
            mEntityStageDict.Add(entity, mStages.Peek());
        }

        public void Register(Entity entity, IEnumerable<IComponent> componentTemplates) {
            if(mIndexDict.ContainsKey(entity.Id)) {
                throw new InvalidOperationException("Tried to add existing entity: " + entity);
            }
            mIndexDict.Add(entity.Id, entity);
            mEntityStageDict.Add(entity, mStages.Peek());
            // The list is built once so that the override check, the entity and the added events
            // all see the same instances, instead of running InstantiateIfNecessary again on each
            // pass.
            var components =
                new List<IComponent>(componentTemplates.Select(c => c.InstantiateIfNecessary()));
            AddComponents(entity, components);
        }

        public void Register(Entity entity, params IComponent[] componentTemplates)
        {
            // The cast selects the IEnumerable overload; without it the call would resolve to this
            // method again.
            Register(entity, (IEnumerable<IComponent>) componentTemplates);
        }

        public void Unregister(Entity entity) {
            UnregisterInternal(entity);
        }

        /// <summary>
        /// Components are removed from a snapshot array because RemoveComponent changes the
        /// entity's own collection. PopStage passes false so that a whole stage can be dropped
        /// without removal events.
        /// </summary>
        private void UnregisterInternal(Entity entity, bool publishEvents = true) {
            if(!mIndexDict.ContainsKey(entity.Id)) {
                throw new InvalidOperationException("Tried to remove non-existing entity: " + entity);
            }
            mIndexDict.Remove(entity.Id);
            if(!mEntityStageDict.ContainsKey(entity)) {
                throw new InvalidOperationException("Tried to remove non-existing entity: " + entity);
            }
            mEntityStageDict.Remove(entity);

            foreach(var component in entity.GetComponents<IComponent>().ToArray()) {
                RemoveComponent(entity, component, publishEvents);
            }
        }

        /// <summary>
        /// Only the entity-to-stage mapping changes; the stage stack is untouched, and the entity
        /// goes with the target stage when that stage is later popped. Both entities must be
        /// registered, otherwise the call throws InvalidOperationException.
        /// </summary>
        public void MoveToStageOfEntity(Entity entity, Entity moveToEntityStage) {
            if(!mEntityStageDict.ContainsKey(moveToEntityStage)) {
                throw new InvalidOperationException("Tried to move to non-existing entity: " + entity);
            }
            var stage = mEntityStageDict[moveToEntityStage];
            if(!mEntityStageDict.ContainsKey(entity)) {
                throw new InvalidOperationException("Tried to move non-existing entity: " + entity);
            }
            mEntityStageDict[entity] = stage;
            Publish(new EntityStageChangedEvent(){
                Entity = entity,
                Stage = stage
            });
        }

        /// <summary>
        /// Returns a snapshot array, so callers may register or unregister entities while iterating
        /// it.
        /// </summary>
        public IEnumerable<Entity> GetAllEntities() {
            return mIndexDict.Values.ToArray();
        }

        /// <summary>
        /// Lazy over the live values: the predicate runs only during enumeration, and changing
        /// registrations mid-enumeration makes the dictionary enumerator throw.
        /// </summary>
        public IEnumerable<Entity> Query(Func<Entity, bool> predicate) {
            return mIndexDict.Values.Where(predicate);
        }

        /// <summary>
        ///     Verifies that a player has control over the requested agent.
        /// </summary>
        public bool VerifyPlayerAccess(int playerID, int agentID) {
            // Returns false rather than throwing for unknown agents or for agents without a
            // ControlComponent, so an unrecognised id never passes the check.
            if(!Contains(agentID)) {
                return false;
            }
            ControlComponent control;
            if(!this.TryGetComponent(this[agentID], out control)) {
                return false;
            }

            return control.PlayerId == playerID;
        }

        /// <summary>
        /// For a reference type T, the default check rejects null. If the component implements
        /// IOverrideExistingComponents, existing components of exactly its runtime type are removed
        /// first, with removal events, before the added callbacks run.
        /// </summary>
        public void AddComponent<T>(Entity entity, T component) where T:IComponent {
            if(Equals(component, default(T))) {
                throw new ArgumentNullException("component", "Component is null");
            }
            CheckOverrideExistingComponents(entity, component);
            entity.AddComponent(component);
            PublishComponentAddedEvent(entity, new[]{component});
        }

        private void CheckOverrideExistingComponents<T>(Entity entity, T component) where T : IComponent {
            if(component is IOverrideExistingComponents) {
                var type = component.GetType();
                // Matching uses the exact runtime type, so subclasses and sibling types stay
                // attached. ToArray collects the matches before any removal starts.
                foreach(var existingComponent in entity.Components.Where(c=>c.GetType()==type).ToArray()) {
                    RemoveComponent(entity, existingComponent);
                }
            }
        }

        public void DeactivateComponent<T>(Entity entity, T component) where T : IComponent {
            if(Equals(component, default(T))) {
                throw new ArgumentNullException("component", "Component is null");
            }
            // Nothing is published when the entity's DeactivateComponent returns false.
            if(entity.DeactivateComponent(component)) {
                PublishComponentDeactivatedEvent(entity, new[]{component});
            }
        }

        public void DeactivateComponents<T>(Entity entity) where T : IComponent {
            // The list is taken before the entity changes state, so the events name the components
            // found at the call; an empty list publishes nothing.
            var components = entity.GetComponents<T>().ToList();
            entity.DeactivateComponents<T>();
            PublishComponentDeactivatedEvent(entity, components);
        }

        public void ReactivateComponents<T>(Entity entity) where T : IComponent {
            // As in DeactivateComponents, the list is taken before reactivation, so the events
            // name exactly the components that were deactivated at the call.
            var components = entity.GetDeactivatedComponents<T>().ToList();
            entity.ReactivateComponents<T>();
            PublishComponentReactivatedEvent(entity, components);
        }

        public void ReactivateComponent<T>(Entity entity, T component) where T : IComponent {
            if(Equals(component, default(T))) {
                throw new ArgumentNullException("component", "Component is null");
            }
            if(entity.ReactivateComponent(component)) {
                PublishComponentReactivatedEvent(entity, new[]{component});
            }
        }

        /// <summary>
        /// All override checks run before any new component is attached, so members of the same
        /// batch never remove each other. Only the collection is checked for null, not its
        /// elements.
        /// </summary>
        public void AddComponents(Entity entity, IEnumerable<IComponent> components) {
            if(components == null) {
                throw new ArgumentNullException("components", "Component is null");
            }
            foreach(var component in components) {
                CheckOverrideExistingComponents(entity, component);
            }
            entity.AddComponents(components);
            PublishComponentAddedEvent(entity, components);
        }

        /// <summary>
        /// Throws InvalidOperationException when the entity is null or has no T; use
        /// TryGetComponent when absence is expected.
        /// </summary>
        public T GetComponent<T>(Entity entity) where T : IComponent {
            T component;
            if(!this.TryGetComponent(entity, out component)) {
                throw new InvalidOperationException(
                    string.Format("Failed to retrieve component of type {0} from {1}", typeof (T).Name, entity));
            }
            return component;
        }

        public IEnumerable<T> GetComponents<T>(Entity entity) where T : IComponent {
            return entity.GetComponents<T>();
        }

        /// <summary>
        /// Lazy over the live dictionary, like Query.
        /// </summary>
        public IEnumerable<Entity> GetEntitiesWithComponent<T>() where T: IComponent {
            return mIndexDict.Values.Where(HasComponent<T>);
        }

        /// <summary>
        /// Lazy: pairs each entity with entity.GetComponent&lt;T&gt;() and drops the entities for
        /// which that returns null.
        /// </summary>
        public IEnumerable<KeyValuePair<Entity, T>> GetEntitiesAndComponent<T>() where T : IComponent {
            return
                mIndexDict.Values
                          .Select(entity => new {entity, component = entity.GetComponent<T>()})
                          .Where(a => a.component != null)
                          .Select(a => new KeyValuePair<Entity, T>(a.entity, a.component));
        }

        /// <summary>
        /// Built eagerly. Entities with no component that passes the predicate are left out, so
        /// every list in the result is non-empty.
        /// </summary>
        public IEnumerable<KeyValuePair<Entity, List<T>>> GetEntitiesAndComponents<T>(Func<T, bool> predicate) where T : IComponent {
            var result = new List<KeyValuePair<Entity, List<T>>>();
            foreach(var entity in mIndexDict.Values) {
                var matchingComponents = entity.GetComponents<T>().Where(predicate).ToList();
                if(matchingComponents.Any()) {
                    result.Add(new KeyValuePair<Entity, List<T>>(entity, matchingComponents));
                }
            }
            return result;
        } 

        public IEnumerable<KeyValuePair<Entity, List<T>>> GetEntitiesAndComponents<T>() where T : IComponent {
            return GetEntitiesAndComponents<T>(_=>true);
        }

        /// <summary>
        /// The entities, and each entity's components, are copied to arrays before the action runs,
        /// so the action may add or remove entities and components without breaking the loop.
        /// </summary>
        public void ExecuteForComponents<T>(Action<Entity, T[]> action) where T : IComponent {
            foreach(var entity in mIndexDict.Values.Where(entity => entity.HasComponent<T>()).ToArray()) {
                var components = entity.GetComponents<T>().ToArray();
                action(entity, components);
            }
        }

        /// <summary>
        /// All pairs are resolved before the first action call, so changes made by the action do
        /// not alter which entities are visited.
        /// </summary>
        public void ExecuteForComponent<T>(Action<Entity, T> action) where T : IComponent {
            foreach(var a in mIndexDict.Values.Select(entity => new {entity, component = entity.GetComponent<T>()})
                             .Where(a => a.component != null).ToArray()) {
                action(a.entity, a.component);
            }
        }

        /// <summary>
        /// An entity is visited only when both lookups return non-null, and the pairs are resolved
        /// up front as in the single-type overload.
        /// </summary>
        public void ExecuteForComponent<T1, T2>(Action<Entity, T1, T2> action) where T1 : IComponent where T2 : IComponent {
            foreach(var a in mIndexDict.Values.Select(entity => new {entity, component1 = entity.GetComponent<T1>()})
                             .Select(a => new {a, component2 = a.entity.GetComponent<T2>()})
                             .Where(a => a.a.component1 != null && a.component2 != null).ToArray()) {
                action(a.a.entity, a.a.component1, a.component2);
            }
        }

        private static bool HasComponent<T>(Entity entity) where T : IComponent {
            return entity.HasComponent<T>();
        }

        /// <summary>
        /// A null entity yields false, with component left at default, instead of throwing.
        /// </summary>
        public bool TryGetComponent<T>(Entity entity, out T component) where T : IComponent {
            component = default(T);
            return entity != null && entity.TryGetComponent(out component);
        }

        public void RemoveComponents<T>(Entity entity) where T:IComponent {
            // The snapshot is taken before removal so that the removed events can name what was
            // removed.
            var components = entity.GetComponents<T>().ToArray();
            entity.RemoveComponents<T>();
            PublishComponentRemovedEvent(entity, components);
        }

        /// <summary>
        /// The removed event is published only when the entity reports a removal and publishEvents
        /// is true; the return value reports the removal either way.
        /// </summary>
        public bool RemoveComponent(Entity entity, IComponent component, bool publishEvents = true) {
            if(entity.RemoveComponent(component)) {
                if(publishEvents) {
                    PublishComponentRemovedEvent(entity, new[] {component});
                }
                return true;
            }
            return false;
        }

        public IEnumerable<T> GetAllComponents<T>() where T: IComponent {
            // Built with ToList, unlike the lazy entity queries above.
            return mIndexDict.Values.SelectMany(e => e.GetComponents<T>()).ToList();
        }

        public IEnumerable<T> GetAllDeactivatedComponents<T>() where T: IComponent {
            return mIndexDict.Values.SelectMany(e => e.GetDeactivatedComponents<T>()).ToList();
        }

        public bool EvaluateComponent<T>(Entity entity, Func<T, bool> evaluate) where T : IComponent {
            T component;
            // The predicate runs only when the entity has a T; a missing component gives false.
            return this.TryGetComponent(entity, out component) && evaluate(component);
        }

        /// <summary>
        /// No general added event exists. Only callbacks from RegisterCustomEvent fire, once for
        /// each registered type the component is an instance of, so a component matching both a
        /// base type and its own type fires both.
        /// </summary>
        private void PublishComponentAddedEvent<T>(Entity entity, IEnumerable<T> components) where T : IComponent {
            foreach(var component in components) {
                foreach(var kvp in mCustomComponentAddedEvent) {
                    if(kvp.Key.IsInstanceOfType(component)) {
                        kvp.Value(entity, component);
                    }
                }
            }
        }

        private void PublishComponentDeactivatedEvent<T>(Entity entity, IEnumerable<T> components) where T : IComponent {
            foreach(var component in components) {
                // Each component gets the general event first, then any typed callbacks whose key
                // type it is an instance of.
                Publish(new ComponentDeactivatedEvent{
                    Entity = entity,
                    Component = component
                });
                foreach (var kvp in mCustomComponentDeactivatedEvent) {
                    if (kvp.Key.IsInstanceOfType(component)) {
                        kvp.Value(entity, component);
                    }
                }
            }
        }

        private void PublishComponentReactivatedEvent<T>(Entity entity, IEnumerable<T> components) where T : IComponent {
            foreach(var component in components) {
                Publish(new ComponentReactivatedEvent{
                    Entity = entity,
                    Component = component
                });
                foreach (var kvp in mCustomComponentReactivatedEvent) {
                    if (kvp.Key.IsInstanceOfType(component)) {
                        kvp.Value(entity, component);
                    }
                }
            }
        }

        /// <summary>
        /// Removal has no typed counterpart; only the general event is published.
        /// </summary>
        private void PublishComponentRemovedEvent<T>(Entity entity, IEnumerable<T> components) where T : IComponent {
            foreach(var component in components) {
                Publish(new ComponentRemovedEvent {
                    Entity = entity,
                    Component = component
                });
            }
        }
    }
}
