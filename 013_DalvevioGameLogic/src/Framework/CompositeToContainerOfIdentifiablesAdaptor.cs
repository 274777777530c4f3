/*
 * Exposes the components of type T inside a composite as a container searchable by id; every
 * lookup re-enumerates the composite, so it reflects the current components of whichever composite
 * is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Framework
{
    public class CompositeToContainerOfIdentifiablesAdaptor<T> : IContainerOfIdentifiables<T> where T : IIdentifiable
    {
        public Core.Compatibility.IComposite Composite { get; set; }

        private static System.Func<T, bool> Match(ulong id)
        {
            return e => e.Id == id;
        }

        private IEnumerable<T> All
        {
            get { return Composite.Enumerate<T>(); }
        }

        public CompositeToContainerOfIdentifiablesAdaptor(Core.Compatibility.IComposite composite)
        {
            Composite = composite;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return All.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T GetById(ulong id)
        {
            // First throws InvalidOperationException when no component has the id; with duplicate
            // ids the first one found is returned.
            return All.First(Match(id));
        }

        public T this[ulong id]
        {
            get { return GetById(id); }
        }

        public bool DoesContain(ulong id)
        {
            return All.Any(Match(id));
        }
    }
}
