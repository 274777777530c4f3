using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True if the collection holds the item or holds nothing at all: an empty filter lets
        /// every item pass.
        /// </summary>
        public static bool ContainsOrEmpty<T>(this ICollection<T> self, T item)
        {
            return self.Count == 0 || self.Contains(item);
        }
    }
}
