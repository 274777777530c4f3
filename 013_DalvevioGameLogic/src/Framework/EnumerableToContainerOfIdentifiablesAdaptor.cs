/*
 * Wraps a sequence as a container of identifiables; the constructor copies it into a list once, so
 * later changes to the source are not seen.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.GameLogic.Framework
{
    public class EnumerableToContainerOfIdentifiablesAdaptor<T> : AContainerOfIdentifiables<T>
        where T : IIdentifiable
    {
        private readonly IEnumerable<T> mElements;

        public EnumerableToContainerOfIdentifiablesAdaptor(IEnumerable<T> wrapped)
        {
            mElements = wrapped.ToList();
        }

        protected override IEnumerable<T> Source
        {
            get { return mElements; }
        }
    }
}
