using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class CoreCollection : ICoreCollection
    {
        private readonly IEnumerable<ICoreData> mCores;
        private readonly Dictionary<ulong, ICoreData> mCoresById;
        public CoreCollection(IEnumerable<ICoreData> availableCores)
        {
            mCores = availableCores;

            // Ids must be unique: a duplicate id makes ToDictionary throw ArgumentException.
            mCoresById = mCores.ToDictionary(c => c.Id, new AotCompatibleComparer<ulong>());
        }

        public IEnumerator<ICoreData> GetEnumerator()
        {
            // Walks the sequence as passed, in its own order, not the id lookup.
            return mCores.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public ICoreData this[ulong coreId] { get { return mCoresById[coreId]; } }

        /// <summary>
        /// Only the entries marked IsAvailable, in the order of the whole collection.
        /// </summary>
        public IEnumerable<ICoreData> Available()
        {
            return mCores.Where(c => c.IsAvailable);
        }
    }
}
