/*
 * Stores components keyed by runtime type and answers lookups by exact type, base type or
 * interface. mComponents maps each type to one component, and a lookup by a base type caches its
 * first match under that base type. mEntries keeps a typed list for each queried or added type,
 * and every add and remove updates these lists. Because lookups also write to both dictionaries,
 * queries change state as well.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility;

    public class CollectionComposite : IComposite
    {
        /// <summary>
        /// Holds exact-type entries plus aliases: a base-type key may point to a derived component
        /// cached by a lookup.
        /// </summary>
        private readonly Dictionary<Type, object> mComponents = new Dictionary<Type, object>();
        /// <summary>
        /// Each list is a List of its key type and holds every added component assignable to that
        /// key.
        /// </summary>
        private readonly Dictionary<Type, IList> mEntries = new Dictionary<Type, IList>();

        public CollectionComposite()
        {
        }

        public CollectionComposite(Composite composite)
        {
            foreach (var component in composite)
            {
                AddComponent(component);
            }
        }

        public IEnumerable<T> GetComponents<T>()
        {
            return (IEnumerable<T>)this.GetEntriesForType(typeof(T));
        }

        public IEnumerable<object> GetComponents(Type type)
        {
            var entries = this.GetEntriesForType(type);
            for (var i = 0; i < entries.Count; i++)
            {
                yield return entries[i];
            }
        }

        public void AddComponent(object component)
        {
            if (component == null)
            {
                return;
            }

            object cached;
            // An alias under this exact type, left by an earlier lookup that found a derived
            // component, is dropped first. A second component of the very same type is kept, so
            // the Add below throws on the duplicate key.
            if (this.mComponents.TryGetValue(component.GetType(), out cached) && cached.GetType() != component.GetType())
            {
                this.mComponents.Remove(component.GetType());
            }

            this.mComponents.Add(component.GetType(), component);
            var type = component.GetType();

            IList collection;
            if (!this.mEntries.TryGetValue(type, out collection))
            {
                // A new list for this exact type starts empty. It receives the component in the
                // loop below, along with every existing list for a base type or interface.
                this.mEntries.Add(type, CreateCollection(type));
            }

            foreach (var entry in this.mEntries)
            {
                if (entry.Key.IsAssignableFrom(type))
                {
                    entry.Value.Add(component);
                }
            }
        }

        public void RemoveComponent(object component)
        {
            var type = component.GetType();
            this.mComponents.Remove(type);
            // ToArray allows alias keys that point to the same instance to be removed during
            // iteration.
            foreach (var keyvalue in this.mComponents.ToArray())
            {
                if (keyvalue.Value == component)
                {
                    this.mComponents.Remove(keyvalue.Key);
                }
            }

            foreach (var entry in this.mEntries)
            {
                if (entry.Key.IsAssignableFrom(type))
                {
                    entry.Value.Remove(component);
                }
            }
        }

        public bool HasComponent<T>()
        {
            var type = typeof(T);
            if (this.mComponents.ContainsKey(type))
            {
                return true;
            }

            // With no exact key, the first assignable entry in dictionary enumeration order wins
            // and is cached under the requested type. A later add of that exact type then replaces
            // the alias.
            foreach (var keyvalue in this.mComponents)
            {
                if (type.IsAssignableFrom(keyvalue.Key))
                {
                    this.mComponents[type] = keyvalue.Value;
                    return true;
                }
            }

            return false;
        }

        public bool TryGetComponent<T>(out T result)
        {
            object component;
            var type = typeof(T);
            if (this.mComponents.TryGetValue(type, out component))
            {
                result = (T)component;
                return true;
            }

            foreach (var keyvalue in this.mComponents)
            {
                if (type.IsAssignableFrom(keyvalue.Key))
                {
                    this.mComponents[type] = keyvalue.Value;
                    result = (T)keyvalue.Value;
                    return true;
                }
            }

            result = default(T);
            return false;
        }

        /// <summary>
        /// A list missing for a type is built once from every stored component whose exact type derives
        /// from it, then kept and updated by later adds and removes.
        /// </summary>
        private IList GetEntriesForType(Type type)
        {
            IList result;
            if (!this.mEntries.TryGetValue(type, out result))
            {
                result = CreateCollection(type);
                foreach (var keyvalue in this.mComponents)
                {
                    // Alias keys are skipped so each component is listed once. For example, with B
                    // derived from A stored and also aliased under A, a new list for A gets the B
                    // instance only through its exact-type key.
                    if (keyvalue.Key == keyvalue.Value.GetType() && type.IsAssignableFrom(keyvalue.Key))
                    {
                        result.Add(keyvalue.Value);
                    }
                }

                this.mEntries[type] = result;
            }

            return result;
        }

        private static IList CreateCollection(Type type)
        {
            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
        }
    }
}
