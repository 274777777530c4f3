/*
 * Indexes an entity's components by type, so a lookup by the concrete class, any base class or any
 * interface finds them. Add records each component in an ordered list and, through the recursive
 * InternalAdd, in a dictionary keyed by every type the component can be viewed as. A dictionary
 * entry holds the bare component while it is the only match, and becomes an ArrayList once a
 * second, distinct component shares that key. TryGet and GetAll read the dictionary. Contains,
 * enumeration and Remove go by the list, and Remove then strips the component from every
 * dictionary entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public class ComponentLookup : IEnumerable<IComponent>
    {
        /// <summary>
        /// Each value is either a single IComponent or an ArrayList of them. Lists emptied by
        /// Remove stay in the map with a count of zero.
        /// </summary>
        private readonly Dictionary<Type, object> mComponents = new Dictionary<Type, object>();
        /// <summary>
        /// Keeps components in insertion order. Remove only acts on a component found here, and
        /// enumeration yields this list.
        /// </summary>
        private readonly List < IComponent > mComponentList = new List<IComponent>();

        public bool Contains(IComponent component)
        {
            return mComponentList.Contains(component);
        }

        public bool TryGet<T>(out T component)
        {
            Type type = typeof(T);
            object candidateComponent;
            if (mComponents.TryGetValue(type, out candidateComponent))
            {
                IList candidateComponentList = candidateComponent as IList;
                if (candidateComponentList != null)
                {
                    // A list can be empty because Remove shrinks lists without deleting their
                    // keys, so an empty list reports not found instead of failing on index 0.
                    if (candidateComponentList.Count > 0)
                    {
                        // With several matches, the earliest added component still present wins.
                        // For example, adding A and then B, both of which implement an interface,
                        // gives A for that interface.
                        component = (T) candidateComponentList[0];
                        return true;
                    }
                }
                else
                {
                    component = (T) candidateComponent;
                    return true;
                }
            }

            component = default(T);
            return false;
        }

        /// <summary>
        /// One empty list per T, shared by every ComponentLookup, so a miss in GetAll allocates
        /// only once per type and always returns that same instance.
        /// </summary>
        private static readonly Dictionary<Type, object> sEmptyListObjects = new Dictionary<Type, object>();

        public IEnumerable<T> GetAll<T>()
        {
            object candidateObject;
            if (mComponents.TryGetValue(typeof(T), out candidateObject))
            {
                IList candidateComponentList = candidateObject as IList;
                if (candidateComponentList != null)
                {
                    return candidateComponentList.Cast<T>();
                }

                return new List<T>(1) { (T)candidateObject };
            }

            object result;
            if (!sEmptyListObjects.TryGetValue(typeof(T), out result))
            {
                result = new List<T>(0);
                sEmptyListObjects[typeof(T)] = result;
            }

            return (List<T>)result;
        }

        public void Add(IComponent component)
        {
            Type type = component.GetType();
            InternalAdd(component, type);

            mComponentList.Add(component);
        }

        private void InternalAdd(IComponent component, Type type)
        {
            object existingObject;

            // add the component with the exact type now
            if (mComponents.TryGetValue(type, out existingObject))
            {
                IList list = existingObject as IList;
                if (list != null)
                {
                    // avoid adding multiple references to same component
                    if (!list.Contains(component))
                    {
                        list.Add(component);
                    }
                }
                else
                {
                    // This is a reference comparison. It stops a component that the recursion
                    // reaches twice under one key from being paired with itself.
                    if (existingObject != component)
                    {
                        list = new ArrayList(2) { existingObject, component };
                        mComponents[type] = list;
                    }
                }
            }
            else
            {
                mComponents[type] = component;
            }

            // add with all interfaces
            foreach (Type ifType in type.GetInterfaces())
            {
                // GetInterfaces includes inherited interfaces, and the base-type call below
                // reaches them again. The same key is therefore often visited more than once, and
                // the duplicate checks above make that harmless.
                InternalAdd(component, ifType);
            }

            // add base type
            if (type.BaseType != null)
            {
                // Interfaces have no BaseType, and class chains stop at System.Object. As a
                // result, object itself becomes a key listing every component.
                InternalAdd(component, type.BaseType);
            }
        }

        public bool RemoveAll<T>() where T : IComponent
        {
            bool hadComponents = false;
            // ToArray snapshots the matches because Remove edits mComponentList during the loop.
            // The |= makes the result true if any one of them was removed.
            foreach (T component in mComponentList.OfType<T>().ToArray())
            {
                hadComponents |= Remove(component);
            }

            return hadComponents;
        }

        public bool Remove(IComponent component)
        {
            if (mComponentList.Remove(component))
            {
                // The snapshot lets single-valued keys be deleted inside the loop without breaking
                // the dictionary's enumerator.
                foreach (KeyValuePair < Type, object > pair in mComponents.ToArray())
                {
                    IList list = pair.Value as IList;
                    if (list != null)
                    {
                        int index = list.IndexOf(component);
                        if (index != -1)
                        {
                            list.RemoveAt(index);
                        }
                    }
                    else if (pair.Value == component)
                    {
                        mComponents.Remove(pair.Key);
                    }
                }

                return true;
            }

            return false;
        }

        public IEnumerator<IComponent> GetEnumerator()
        {
            return mComponentList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
