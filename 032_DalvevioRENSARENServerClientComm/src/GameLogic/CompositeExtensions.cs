/*
 * Extension helpers for IComposite: one finds a component of type T by numeric id and falls back
 * to a new default instance, and the other builds a new Composite from each component's own
 * Instantiate result.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class CompositeExtensions
    {
        /// <summary>
        /// Never returns null. If no component matches, the caller gets a fresh T that is not added
        /// to the composite. The int id is cast to ulong before it is compared with the component's
        /// Id.
        /// </summary>
        public static T LookupIdentifiable<T>(this IComposite self, int id) where T : class, IIdentifiable, new()
        {
            var identifiable = AoTLinqExtension.FirstOrDefaultAotCompatible(self.GetComponents<T>(), c => c.Id == (ulong)id);
            if (identifiable == null)
            {
                identifiable = new T();
            }

            return identifiable;
        }

        public static Composite Copy(this IComposite self)
        {
            var copy = new Composite();
            foreach (object component in self.GetComponents(typeof(object)))
            {
                var instantiable = component as IInstantiable;
                if (instantiable == null)
                {
                    // Any component that does not implement IInstantiable aborts the whole copy,
                    // so no partial Composite is returned.
                    throw new InvalidOperationException(string.Format("Not able to clone component of type {0}", component.GetType().Name));
                }

                copy.Add(instantiable.Instantiate());
            }

            return copy;
        }
    }
}
