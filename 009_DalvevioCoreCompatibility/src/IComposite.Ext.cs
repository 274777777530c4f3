/*
 * Convenience operations built on IComposite's AddComponent and GetComponents<T>. They cover
 * adding several components, fetching exactly one component of a type, fetching one and adding it
 * if absent, and enumerating components of a type together with the contents of components that
 * are sequences of that type.
 */
namespace Dalvevio.Core.Compatibility
{
    using Dalvevio.Core.Compatibility.Functional;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class CompositeExtensions
    {
        public static IComposite Add(this IComposite self, params object[] components)
        {
            components.Apply(self.AddComponent);

            // Returns the same composite so calls can be chained.
            return self;
        }

        public static T SingleComponent<T>(this IComposite self)
        {
            // Single throws when there is no matching component and also when there is more than
            // one.
            return self.GetComponents<T>().Single();
        }


        public static bool HasComponent<T>(this IComposite self)
        {
            return self.GetComponents<T>().Any();
        }


        public static T SingleOrAddComponent<T>(this IComposite self) where T : new()
        {

            return self.SingleOrAddComponent(() => new T());
        }

        public static T SingleOrAddComponent<T>(this IComposite self, Func<T> createComponentFunc)
        {
            // A component is created only when none of type T exists yet. If several already
            // exist, the following SingleComponent call throws.
            if (!self.HasComponent<T>())
            {
                self.AddComponent(createComponentFunc());
            }

            return self.SingleComponent<T>();
        }

        public static IEnumerable<T> Enumerate<T>(this IComposite self)
        {
            // Yields the components of type T first, then the items of every component that is an
            // IEnumerable<T>, flattened one level.
            return self.GetComponents<T>().Concat(self.GetComponents<IEnumerable<T>>().SelectMany(e => e));
        }
    }
}
