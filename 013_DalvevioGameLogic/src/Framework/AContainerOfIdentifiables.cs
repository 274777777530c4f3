/*
 * Gives any source of identifiable items enumeration, lookup by id and a presence check, each by
 * scanning the subclass's Source sequence.
 */
namespace Dalvevio.GameLogic.Framework
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;


    public abstract class AContainerOfIdentifiables<T> : IContainerOfIdentifiables<T> where T : IIdentifiable
    {
        protected abstract IEnumerable<T> Source { get; }


        public IEnumerator<T> GetEnumerator()
        {
            return Source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T GetById(ulong id)
        {
            try
            {
                // Single throws InvalidOperationException both when no item matches and when
                // several share the id, and either case surfaces as KeyNotFoundException; two
                // items with Id 5 make GetById(5) throw.
                return Source.Single(Match(id));
            }
            catch (System.InvalidOperationException ex)
            {
                throw new KeyNotFoundException("Id not found", ex);
            }
        }

        public T this[ulong id] { get { return GetById(id); } }

        public bool DoesContain(ulong id)
        {
            // Any stops at the first match, so duplicate ids do not make this fail, unlike
            // GetById.
            return Source.Any(Match(id));
        }

        private static System.Func<T, bool> Match(ulong id)
        {
            return p => p.Id == id;
        }
    }
}
