/*
 * Static access point for creating and destroying Unity objects through a replaceable
 * IObjectWrapper. Instance becomes a DefaultObjectWrapper on first use and can be swapped.
 * Instantiate and Destroy forward to whichever instance is current.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public class ObjectWrapper
    {
        private static IObjectWrapper sInstance = null;
        public static IObjectWrapper Instance
        {
            get
            {
                return sInstance ?? (sInstance = CreateDefaultObjectWrapper());
            }
            // Assigning null makes the next read create a new default.
            set
            {
                sInstance = value;
            }
        }

        public static Object Instantiate(Object original)
        {
            return Instance.Instantiate(original);
        }

        public static void Destroy(Object instance)
        {
            Instance.Destroy(instance);
        }

        public static void SetDefault()
        {
            Instance = CreateDefaultObjectWrapper();
        }

        private static IObjectWrapper CreateDefaultObjectWrapper()
        {
            return new DefaultObjectWrapper();
        }
    }

}
