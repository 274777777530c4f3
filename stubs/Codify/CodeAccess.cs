// Stand-in for Codify's CodeAccess: the component that the generated *View classes read their
// parts through. A part is named by the child object that holds it ("Button", or a path
// "Panel/Button"); the search walks the objects below this one but does not enter an object that
// carries a CodeAccess of its own, whose parts belong to that nested access (GetSubAccess).
// Found objects are cached by name until Clear(). Below a blank placeholder (a prefab whose art is
// missing) a part asked for is made blank, with the component asked for (for an interface, the
// component of the interface's assembly that implements it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Codify
{
    public class CodeAccess : MonoBehaviour
    {
        private readonly Dictionary<string, GameObject> mFound = new Dictionary<string, GameObject>();
        private static readonly Dictionary<Type, Type> sImplementations = new Dictionary<Type, Type>();

        /// <summary>The component of type T on the part of that name, or null.</summary>
        public T GetComponent<T>(string name)
        {
            if (typeof(T) == typeof(GameObject))
                return (T)(object)FindPart(name);
            return (T)(object)GetComponent(typeof(T), name);
        }

        public Component GetComponent(Type type, string name)
        {
            GameObject part = FindPart(name);
            if (part == null)
                return null;
            Component component = part.GetComponent(type);
            // A blank part gets the component asked for, as the missing art would have held it; for
            // an interface, the one component that implements it.
            if (component == null && part.mBlank && type.IsInterface)
                type = Implementation(type);
            if (component == null && part.mBlank && type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                component = part.AddComponent(type);
            return component;
        }

        /// <summary>The one concrete component type of the interface's own assembly that implements
        /// it, or null when there is none or more than one.</summary>
        private static Type Implementation(Type contract)
        {
            Type found;
            lock (sImplementations)
            {
                if (!sImplementations.TryGetValue(contract, out found))
                {
                    Type[] types;
                    try { types = contract.Assembly.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    Type[] implementing = types.Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && contract.IsAssignableFrom(t)).ToArray();
                    found = implementing.Length == 1 ? implementing[0] : null;
                    sImplementations[contract] = found;
                }
            }
            return found;
        }

        /// <summary>The nested CodeAccess on the part of that name, or null; a blank part gets one,
        /// as any component asked for.</summary>
        public CodeAccess GetSubAccess(string name)
        {
            return GetComponent<CodeAccess>(name);
        }

        /// <summary>Forgets the parts found so far; the next reads search again.</summary>
        public void Clear()
        {
            mFound.Clear();
        }

        private GameObject FindPart(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            GameObject part;
            if (mFound.TryGetValue(name, out part) && part != null && part.transform.IsChildOf(transform))
                return part;
            Transform found = name.IndexOf('/') >= 0 ? transform.Find(name) : Search(transform, name);
            // Under a blank placeholder (missing art) the part asked for is made blank.
            if (found == null && gameObject.mBlank)
                found = gameObject.CreateBlankPart(name);
            part = found != null ? found.gameObject : null;
            if (part != null)
                mFound[name] = part;
            else
                mFound.Remove(name);
            return part;
        }

        // Breadth first, so the nearest part of a name wins over a deeper one.
        private static Transform Search(Transform root, string name)
        {
            var queue = new Queue<Transform>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform child = t.GetChild(i);
                    if (child.name == name)
                        return child;
                    if (child.GetComponent<CodeAccess>() == null)
                        queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
